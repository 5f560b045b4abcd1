/*
 * Carves a maze through a grid of LevelPiece objects by randomized depth-first search. Starting at
 * (0,0), it asks the current piece for a random open side, knocks down the walls between that
 * piece and its unvisited neighbour, and pushes the piece it left onto a stack. At dead ends it
 * pops the stack to backtrack. Generation stops once every piece is visited, or when the stack is
 * empty and no exits remain. Each step calls GenerateMaze again rather than looping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelController : MonoBehaviour
{
    #region Generation
    Vector2 currLoc = new Vector2(0, 0);

    LevelPiece currPiece;

    Stack<LevelPiece> visited = new Stack<LevelPiece>();

    #region Level Generation

    private void Start()
    {
        currPiece = GetPieceAt(currLoc);
        currPiece.Visit();

        GenerateMaze();
    }

    [Header("References")]
    public List<LevelPiece> levelPieces;

    public Vector2 levelSize;

    /// <summary>
    /// One step of the search; direction NONE means every side of the current piece is already open
    /// or marked immortal.
    /// </summary>
    void GenerateMaze()
    {
        LevelPiece.Direction direction = currPiece.GetTravelDirection();

        // There are no exits and nothing to backtrack to, so the search has finished.
        if (direction == LevelPiece.Direction.NONE && visited.Count == 0)
        {
            return;
        }
        else if (direction == LevelPiece.Direction.NONE)
        {
            Backtrack();
            return;
        }

        LevelPiece.Direction opposite = LevelPiece.Direction.NONE;


        // North decreases y and south increases it; opposite is the neighbour's side that faces
        // back toward the current piece.
        switch (direction)
        {
            case LevelPiece.Direction.NORTH:
                currLoc.y -= 1;
                opposite = LevelPiece.Direction.SOUTH;
                break;
            case LevelPiece.Direction.EAST:
                currLoc.x += 1;
                opposite = LevelPiece.Direction.WEST;
                break;
            case LevelPiece.Direction.SOUTH:
                currLoc.y += 1;
                opposite = LevelPiece.Direction.NORTH;
                break;
            case LevelPiece.Direction.WEST:
                currLoc.x -= 1;
                opposite = LevelPiece.Direction.EAST;
                break;
            default:
                break;
        }

        LevelPiece next = GetPieceAt(currLoc);

        // The neighbour is already visited, so no loop is opened. Instead both facing sides are
        // marked immortal, neither piece offers this direction again, and the step is retried from
        // the same piece with currLoc restored.
        if (next.Visited)
        {
            switch (direction)
            {
                case LevelPiece.Direction.NORTH:
                    currPiece.imNorth = true;
                    next.imSouth = true;
                    break;
                case LevelPiece.Direction.EAST:
                    currPiece.imEast = true;
                    next.imWest = true;
                    break;
                case LevelPiece.Direction.SOUTH:
                    currPiece.imSouth = true;
                    next.imNorth = true;
                    break;
                case LevelPiece.Direction.WEST:
                    currPiece.imWest = true;
                    next.imEast = true;
                    break;
                default:
                    break;
            }

            currLoc = currPiece.position;
            GenerateMaze();
            return;
        }

        currPiece.LeaveTowards(direction);
        next.VisitFrom(opposite);
        // Pushed before moving on so that Backtrack can return here once the new piece runs out of
        // exits.
        visited.Push(currPiece);

        currPiece = next;

        if (!CheckVisitAll()) GenerateMaze();
    }

    /// <param name="location">The position we want.</param>
    /// <returns>Returns the <see cref="LevelPiece"/> at a given location. Returns null when not found.</returns>
    LevelPiece GetPieceAt(Vector2 location)
    {
        foreach (LevelPiece piece in levelPieces)
        {
            if (piece.position == location)
            {
                return piece;
            }
        }
        Debug.LogError("No piece found at location: " + location);
        return null;
    }
    #endregion

    bool CheckVisitAll()
    {
        foreach (LevelPiece piece in levelPieces)
        {
            if (piece.Visited == false)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    void Backtrack()
    {
        currPiece = visited.Pop();
        currLoc = currPiece.position;
        GenerateMaze();
    }
}
