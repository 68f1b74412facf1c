using System.Collections.Generic;
using SimpleAI.Navigation;
using SimpleAI.Planning;
using UnityEngine;
using Xunit;

/// <summary>
/// Path planning on the map grid as NavigationAgentComponent (driven by PathGuideManager) runs
/// it: PathGrid as the terrain, PathPlanner for A*, PathSmoother for the legs it walks.
/// </summary>
public class WorldTests
{
    const float Cell = 32f;

    // 10 x 10 cells of 32 units, origin at the map's bottom-left (0, -320) as the town lays it out;
    // a wall in column 5 from row 0 up to row 7, so the way from (2,2) to (8,2) is over its top.
    static PathGrid GridWithWall()
    {
        PathGrid grid = new PathGrid();
        grid.Awake(new Vector3(0f, -320f, 0f), 10, 10, Cell, false);
        for (int row = 0; row <= 7; row++)
        {
            grid.SetSolidity(grid.GetIndex(5, row), true);
        }
        return grid;
    }

    static PathPlanner Plan(PathGrid grid, Vector2 from, Vector2 to)
    {
        PathPlanner planner = new PathPlanner();
        planner.Start(grid);
        planner.Awake(100);
        planner.StartANewPlan(grid.GetIndex((int)from.x, (int)from.y), grid.GetIndex((int)to.x, (int)to.y));
        // NavigationAgentComponent gives the planner 200 iterations a frame.
        for (int frame = 0; frame < 10 && !planner.HasPlanSucceeded() && !planner.HasPlanFailed(); frame++)
        {
            planner.Update(200);
        }
        return planner;
    }

    static Vector3[] CellPath(PathGrid grid, LinkedList<Node> nodes)
    {
        List<Vector3> points = new List<Vector3>();
        foreach (Node node in nodes)
        {
            points.Add(grid.GetCellCenter(node.Index));
        }
        return points.ToArray();
    }

    static void AssertLegsClear(PathGrid grid, Vector3[] path)
    {
        for (int i = 0; i + 1 < path.Length; i++)
        {
            for (int s = 0; s <= 200; s++)
            {
                Vector3 p = Vector3.Lerp(path[i], path[i + 1], s / 200f);
                Assert.False(grid.IsNodeBlocked(p), "leg " + i + " enters a blocked cell at " + grid.GetNode(p));
            }
        }
    }

    [Fact]
    public void PlannedPathGoesAroundTheWall()
    {
        PathGrid grid = GridWithWall();
        PathPlanner planner = Plan(grid, new Vector2(2, 2), new Vector2(8, 2));

        Assert.True(planner.HasPlanSucceeded());
        Vector3[] path = CellPath(grid, planner.Solution);
        Assert.Equal(new Vector2(2, 2), grid.GetNode(path[0]));
        Assert.Equal(new Vector2(8, 2), grid.GetNode(path[path.Length - 1]));
        bool crossedOverTheTop = false;
        for (int i = 0; i < path.Length; i++)
        {
            Vector2 node = grid.GetNode(path[i]);
            Assert.False(grid.IsNodeBlocked(node));
            crossedOverTheTop |= node.x == 5 && node.y >= 8;
            if (i > 0)
            {
                Vector2 step = node - grid.GetNode(path[i - 1]);
                Assert.True(Mathf.Abs(step.x) <= 1 && Mathf.Abs(step.y) <= 1, "cells must touch");
            }
        }
        Assert.True(crossedOverTheTop);

        // The bent path is not a straight line, so the agent smooths corners; the legs it walks
        // stay clear of the wall and still run from the start to the goal.
        Vector3 start = path[0], goal = path[path.Length - 1];
        Assert.Null(PathSmoother.SimpleSmooth(path, start, goal, 0.3f * Cell));
        Vector3[] legs = PathSmoother.ConerSmooth(path, start, goal, grid);
        Assert.True(legs.Length < path.Length);
        Assert.Equal(start, legs[0]);
        Assert.Equal(goal, legs[legs.Length - 1]);
        AssertLegsClear(grid, legs);
    }

    [Fact]
    public void SmoothedLegsDoNotCutTheCornerOfABlockedCell()
    {
        // A single block at (3,3): the diagonal from (2,2) to (4,4) would clip its corners.
        PathGrid grid = new PathGrid();
        grid.Awake(Vector3.zero, 6, 6, Cell, false);
        grid.SetSolidity(grid.GetIndex(3, 3), true);
        PathPlanner planner = Plan(grid, new Vector2(2, 2), new Vector2(4, 4));

        Assert.True(planner.HasPlanSucceeded());
        Vector3[] path = CellPath(grid, planner.Solution);
        Vector3[] legs = PathSmoother.ConerSmooth(path, path[0], path[path.Length - 1], grid);
        Assert.True(legs.Length >= 3);
        AssertLegsClear(grid, legs);
    }

    [Fact]
    public void WalledInTargetFailsAndBlockedTargetFailsAtOnce()
    {
        PathGrid grid = GridWithWall();
        // Close the gap above the wall: column 5 is blocked from bottom to top.
        grid.SetSolidity(grid.GetIndex(5, 8), true);
        grid.SetSolidity(grid.GetIndex(5, 9), true);
        PathPlanner planner = Plan(grid, new Vector2(2, 2), new Vector2(8, 2));
        Assert.True(planner.HasPlanFailed());
        Assert.Null(planner.Solution);

        PathPlanner toWall = new PathPlanner();
        toWall.Start(grid);
        toWall.StartANewPlan(grid.GetIndex(2, 2), grid.GetIndex(5, 3));
        Assert.True(toWall.HasPlanFailed());
    }
}
