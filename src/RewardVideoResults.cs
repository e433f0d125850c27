/// <summary>
/// How a rewarded video ended, reported to rewarded-video subscribers as their result.
/// </summary>
public enum RewardVideoResults
{
	Completed,
	Skipped,
	Failed
}
