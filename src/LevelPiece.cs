/*
 * Holds one maze cell's four walls and the state the generator reads: whether the cell was
 * visited, which walls are already gone, and which sides are immortal and must never be picked.
 * VisitFrom and LeaveTowards each destroy one wall. GetTravelDirection picks a random side that is
 * still intact and not immortal.
 */
using UnityEngine;

public class LevelPiece : MonoBehaviour
{
    /// <summary>
    /// Cleared when the matching wall is destroyed; GetTravelDirection reads these flags rather
    /// than the wall objects.
    /// </summary>
    bool intactNorth = true;

    bool intactEast = true;

    bool intactSouth = true;

    bool intactWest = true;

    public Vector2 position;

    public bool Visited { get; private set; }

    [Header("Walls")]

    public GameObject northWall;

    public GameObject eastWall;

    public GameObject southWall;

    public GameObject westWall;

    #region Immortal walls

    /// <summary>
    /// Immortal sides are never chosen as travel directions; the generator also sets them to seal
    /// off neighbours that are already visited.
    /// </summary>
    [Header("Immortal Walls")]

    public bool imNorth;

    public bool imEast;

    public bool imSouth;

    public bool imWest;

    #endregion

    #region methods for moving maze generation between pieces.

    /// <summary>
    /// Marks the piece visited and removes the wall on the side the search arrived from.
    /// </summary>
    public void VisitFrom(Direction dir)
    {
        Visited = true;
        switch (dir)
        {
            case Direction.NORTH:
                Destroy(northWall);
                intactNorth = false;
                break;
            case Direction.EAST:
                Destroy(eastWall);
                intactEast = false;
                break;
            case Direction.SOUTH:
                Destroy(southWall);
                intactSouth = false;
                break;
            case Direction.WEST:
                Destroy(westWall);
                intactWest = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Removes the wall on the exiting side without marking the piece visited.
    /// </summary>
    public void LeaveTowards(Direction dir)
    {
        switch (dir)
        {
            case Direction.NORTH:
                Destroy(northWall);
                intactNorth = false;
                break;
            case Direction.EAST:
                Destroy(eastWall);
                intactEast = false;
                break;
            case Direction.SOUTH:
                Destroy(southWall);
                intactSouth = false;
                break;
            case Direction.WEST:
                Destroy(westWall);
                intactWest = false;
                break;
            default:
                break;
        }
    }
    public void Visit()
    {
        Visited = true;
    }

    public Direction GetTravelDirection()
    {
        // return none because no exit ways.
        if ((!intactNorth || imNorth) && (!intactEast || imEast) && (!intactSouth || imSouth) && (!intactWest || imWest))
        {
            return Direction.NONE;
        }

        // Picks a side uniformly. If that side is closed off, its Check method calls
        // GetTravelDirection again, so the draw repeats until an open side comes up. With only
        // east open, each draw succeeds with chance 1/4.
        int random = Random.Range(0, 4);

        Direction travelTo;

        switch (random)
        {
            case 0:
                travelTo = CheckNorthWall();
                break;
            case 1:
                travelTo = CheckEastWall();
                break;
            case 2:
                travelTo = CheckSouthWall();
                break;
            case 3:
                travelTo = CheckWestWall();
                break;
            default:
                travelTo = Direction.NONE;
                break;
        }

        return travelTo;
    }

    /// <summary>
    /// Returns NORTH only if that side is intact and not immortal.
    /// </summary>
    Direction CheckNorthWall()
    {
        if (!imNorth && intactNorth) return Direction.NORTH;
        else return GetTravelDirection();
    }

    Direction CheckEastWall()
    {
        if (!imEast && intactEast) return Direction.EAST;
        else return GetTravelDirection();
    }

    Direction CheckSouthWall()
    {
        if (!imSouth && intactSouth) return Direction.SOUTH;
        else return GetTravelDirection();
    }

    Direction CheckWestWall()
    {
        if (!imWest && intactWest) return Direction.WEST;
        else return GetTravelDirection();
    }

    /// <summary>
    /// NONE signals a dead end; VisitFrom and LeaveTowards ignore it.
    /// </summary>
    public enum Direction
    {
        NORTH,
        EAST,
        SOUTH,
        WEST,
        NONE
    }

    #endregion
}
