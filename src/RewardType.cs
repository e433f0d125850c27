/// <summary>
/// The kind of reward a rewarded video grants, reported alongside its amount.
/// </summary>
public enum RewardType
{
	Coins,
	Lives
}
