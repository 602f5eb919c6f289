// Stand-in for the Adfurikun ad SDK, an ad service that is not available here: a movie is always prepared.
public class AdfurikunMovieRewardUtility
{
    public static readonly AdfurikunMovieRewardUtility instance = new AdfurikunMovieRewardUtility();

    public bool isPreparedMovieReward() => true;
}
