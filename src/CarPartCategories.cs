/// <summary>
/// Names the car part categories; their int values serve as category indexes, for example Rims is
/// 6.
/// </summary>
public enum CarPartCategories {
	FrontBumper,
	RearBumper,
	Skirts,
	Spoiler,
	Hood,
	Exhaust,
	Rims,
	Suspension,
	Vinyl
}
