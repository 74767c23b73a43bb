/// <summary>
/// Four named movement states, stored in Enemy.m_shootingStates.
/// </summary>
public enum FightMoveStates { Run, Sit, LookAroundToSit, LookAroundToRun }
