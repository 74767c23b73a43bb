/// <summary>
/// How an enemy leaves: DestoryDeath removes it without a kill in EnemyHealth.CastBlood; any other
/// value goes through damage.
/// </summary>
public enum EnumDeath { NormalDeath, DestoryDeath }
