/// <summary>
/// Five message places, numbered in order; EveryWhere is zero and so the default.
/// </summary>
public enum ShowMessage
{
	EveryWhere,
	Weavers,
	Recruiters,
	Combat,
	Inn,
}
