/*
 * Read-only player statistics: session counts and lengths, days since last play, purchases,
 * percentiles, and churn and spend probability estimates.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	public interface PlayerStats
	{
	    float getAverageSessionLength();
	    float getChurnProbability();
	    int getDaysSinceLastPlayed();
	    int getNumberOfPurchases();
	    int getNumberOfSessions();
	    float getSessionPercentile();
	    float getSpendPercentile();
	    float getSpendProbability();
	    float getHighSpenderProbability();
	    float getTotalSpendNext28Days();
	}
}
