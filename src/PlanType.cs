/// <summary>
/// Judge plan. Read from plan_type as a number, or from plan_name by member name.
/// </summary>
public enum PlanType
{
	A = 1,
	B = 2,
	C = 3,
	D = 4,
}
