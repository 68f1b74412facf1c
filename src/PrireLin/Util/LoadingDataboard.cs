namespace PrireLin.Util
{
    /// <summary>
    /// The loading notes under the names the game states use; same notes as LoadingNotes.
    /// </summary>
    public class LoadingDataboard
    {
        public const string START_LOADING = LoadingNotes.LOADING_START_LOAD;
        public const string UPDATE_VALUE_STATIC = LoadingNotes.LOADING_UPDATE_LOAD_STATIC;
        public const string CLOSE_LOADING = LoadingNotes.LOADING_CLOSE_LOAD;
    }
}
