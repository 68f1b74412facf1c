using System.Collections.Generic;
using SimpleAI.Navigation;
using SimpleAI.Planning;
using UnityEngine;

/// <summary>
/// A* over the cells of an IPathTerrain, moving to the 8 neighbouring cells (straight steps cost
/// 1, diagonal ones √2). A diagonal step may not cut the corner of a blocked cell. Planning runs
/// in slices: Update(n) expands at most n nodes, so a long search spreads over frames.
/// </summary>
public class AStarPlanner
{
	enum PlanStatus { None, Planning, Succeeded, Failed }

	static readonly PlayerAniConifg.directionStatus[] Directions =
	{
		PlayerAniConifg.directionStatus.NORTH, PlayerAniConifg.directionStatus.EAST,
		PlayerAniConifg.directionStatus.SOUTH, PlayerAniConifg.directionStatus.WEST,
		PlayerAniConifg.directionStatus.NORTHEAST, PlayerAniConifg.directionStatus.SOUTHEAST,
		PlayerAniConifg.directionStatus.SOUTHWEST, PlayerAniConifg.directionStatus.NORTHWEST,
	};

	const float DiagonalCost = 1.41421356f;

	protected IPathTerrain m_world;
	Dictionary<int, Node> m_nodes = new Dictionary<int, Node>();
	List<Node> m_open = new List<Node>();
	ReachedGoalNode_SuccessCondition m_successCondition = new ReachedGoalNode_SuccessCondition();
	Vector2 m_goalCell;
	PlanStatus m_status = PlanStatus.None;
	LinkedList<Node> m_solution;

	/// <summary>
	/// The planned cells from start to goal after a successful plan; null otherwise.
	/// </summary>
	public LinkedList<Node> Solution { get { return m_solution; } }

	/// <summary>
	/// Sizes the node store for a terrain of maxNumberOfNodes cells.
	/// </summary>
	public void Awake(int maxNumberOfNodes)
	{
		m_nodes = new Dictionary<int, Node>(maxNumberOfNodes);
	}

	public void Start(IPathTerrain world)
	{
		m_world = world;
	}

	public void StartANewPlan(int startNodeIndex, int goalNodeIndex)
	{
		m_nodes.Clear();
		m_open.Clear();
		m_solution = null;
		if (m_world == null || startNodeIndex < 0 || goalNodeIndex < 0 || m_world.IsNodeBlocked(goalNodeIndex))
		{
			m_status = PlanStatus.Failed;
			return;
		}
		m_goalCell = m_world.GetNode(goalNodeIndex);
		Node goal = GetNode(goalNodeIndex);
		m_successCondition.Awake(goal);
		Node start = GetNode(startNodeIndex);
		start.G = 0f;
		start.F = Heuristic(startNodeIndex);
		m_open.Add(start);
		m_status = PlanStatus.Planning;
	}

	/// <summary>
	/// Expands up to maxNumIterations nodes; returns how many were expanded.
	/// </summary>
	public int Update(int maxNumIterations)
	{
		int iterations = 0;
		while (m_status == PlanStatus.Planning && iterations < maxNumIterations)
		{
			iterations++;
			if (m_open.Count == 0)
			{
				m_status = PlanStatus.Failed;
				break;
			}
			Node current = PopBest();
			if (m_successCondition.Evaluate(current))
			{
				BuildSolution(current);
				m_status = PlanStatus.Succeeded;
				break;
			}
			current.Closed = true;
			Expand(current);
		}
		return iterations;
	}

	public bool HasPlanSucceeded()
	{
		return m_status == PlanStatus.Succeeded;
	}

	public bool HasPlanFailed()
	{
		return m_status == PlanStatus.Failed;
	}

	public void Stop()
	{
		m_status = PlanStatus.None;
		m_open.Clear();
	}

	void Expand(Node current)
	{
		Vector2 cell = m_world.GetNode(current.Index);
		foreach (PlayerAniConifg.directionStatus direction in Directions)
		{
			Vector2 next = m_world.GetNeighbor(cell, direction);
			int index = m_world.GetIndex((int)next.x, (int)next.y);
			if (m_world.IsNodeBlocked(index))
				continue;
			bool diagonal = next.x != cell.x && next.y != cell.y;
			if (diagonal && (m_world.IsNodeBlocked(m_world.GetIndex((int)next.x, (int)cell.y))
				|| m_world.IsNodeBlocked(m_world.GetIndex((int)cell.x, (int)next.y))))
				continue;
			Node node = GetNode(index);
			if (node.Closed)
				continue;
			float g = current.G + (diagonal ? DiagonalCost : 1f);
			bool open = m_open.Contains(node);
			if (open && g >= node.G)
				continue;
			node.G = g;
			node.F = g + Heuristic(index);
			node.Parent = current;
			if (!open)
				m_open.Add(node);
		}
	}

	/// <summary>
	/// Octile distance to the goal: exact on an open grid, never more than the real cost.
	/// </summary>
	float Heuristic(int index)
	{
		Vector2 cell = m_world.GetNode(index);
		float dx = Mathf.Abs(cell.x - m_goalCell.x);
		float dy = Mathf.Abs(cell.y - m_goalCell.y);
		return Mathf.Max(dx, dy) + (DiagonalCost - 1f) * Mathf.Min(dx, dy);
	}

	Node PopBest()
	{
		int best = 0;
		for (int i = 1; i < m_open.Count; i++)
		{
			if (m_open[i].F < m_open[best].F)
				best = i;
		}
		Node node = m_open[best];
		m_open.RemoveAt(best);
		return node;
	}

	Node GetNode(int index)
	{
		Node node;
		if (!m_nodes.TryGetValue(index, out node))
		{
			node = new Node(index);
			node.G = float.MaxValue;
			m_nodes.Add(index, node);
		}
		return node;
	}

	void BuildSolution(Node goal)
	{
		m_solution = new LinkedList<Node>();
		for (Node node = goal; node != null; node = node.Parent)
		{
			m_solution.AddFirst(node);
		}
	}
}
