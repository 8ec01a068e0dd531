/*
 * Starts full-screen movie playback from one of three places: the StreamingAssets resource
 * directory, the Persistent download directory, or a server directory the caller supplies. Each
 * method builds a new VFMovieBuilder at the Movie panel depth, passes in the skip flag and the
 * callback, and then calls Create. The methods share no state and differ only in where the movie
 * resource is looked up.
 */
using LANNEZO.Core;
using LANNEZO.Movie;

/// <summary>
/// ﾑﾕｰﾄﾑﾄﾑ
/// </summary>
public static class MovieHelper
{
  /// <summary>
  /// <para>ﾚﾓﾉﾖﾉﾘﾙｸﾘ</para>
  /// </summary>
  /// <param name="movie_name">ﾑﾕｰﾄﾑﾙﾘﾐｶﾘﾍﾐﾢ</param>
  /// <param name="is_skip">ｽﾓﾂｵﾉﾙｼｿ</param>
  /// <param name="callback">ﾏﾘﾖｵｿﾢｾﾏﾕﾚﾜﾘｻﾘｰｵﾙﾘﾐｶﾙｼｼﾏﾕｲｻｰ</param>
  public static void CreateMovieForLocal(string movie_name, bool is_skip, System.Action<bool> callback)
  {
    VFMovieBuilder movieBuilder = new VFMovieBuilder();
    movieBuilder.NameAndDepth = PanelDepth.Movie;
    movieBuilder.IsSkipMovie = is_skip;
    // The movie name is resolved against StreamingAssets; the other two methods change only this
    // source.
    IVFResourceMovie movie = new VFResourceMovie(movie_name, VFResourceDirectory.StreamingAssets);
    movieBuilder.Movie = movie;
    movieBuilder.Callback = callback;
    // Create is called only after every property is assigned.
    movieBuilder.Create(null);
  }
  /// <summary>
  /// <para>ﾚﾓﾉﾖﾉﾘﾙｸﾘ</para>
  /// </summary>
  /// <param name="movie_name">ﾑﾕｰﾄﾑﾙﾘﾐｶﾘﾍﾐﾢ</param>
  /// <param name="is_skip">ｽﾓﾂｵﾉﾙｼｿ</param>
  /// <param name="callback">ﾏﾘﾖｵｿﾢｾﾏﾕﾚﾜﾘｻﾘｰｵﾙﾘﾐｶﾙｼｼﾏﾕｲｻｰ</param>
  public static void CreateMovieForDownload(string movie_name, bool is_skip, System.Action<bool> callback)
  {
    VFMovieBuilder movieBuilder = new VFMovieBuilder();
    movieBuilder.NameAndDepth = PanelDepth.Movie;
    movieBuilder.IsSkipMovie = is_skip;
    // The same name is looked up in the Persistent download directory instead.
    IVFResourceMovie movie = new VFResourceMovie(movie_name, VFDownloadDirectory.Persistent);
    movieBuilder.Movie = movie;
    movieBuilder.Callback = callback;
    movieBuilder.Create(null);
  }
  /// <summary>
  /// <para>ﾚﾓﾉﾖﾉﾘﾙｸﾘ</para>
  /// </summary>
  /// <param name="movie_name">ﾑﾕｰﾄﾑﾙﾘﾐｶﾘﾍﾐﾢ</param>
  /// <param name="is_skip">ｽﾓﾂｵﾉﾙｼｿ</param>
  /// <param name="callback">ﾏﾘﾖｵｿﾢｾﾏﾕﾚﾜﾘｻﾘｰｵﾙﾘﾐｶﾙｼｼﾏﾕｲｻｰ</param>
  public static void CreateMovieForServer(IVFServerDirectory server_dir, string movie_name, bool is_skip, System.Action<bool> callback)
  {
    VFMovieBuilder movieBuilder = new VFMovieBuilder();
    movieBuilder.NameAndDepth = PanelDepth.Movie;
    movieBuilder.IsSkipMovie = is_skip;
    // The caller's directory object is passed through as is, with no null check here.
    IVFResourceMovie movie = new VFResourceMovie(movie_name, server_dir);
    movieBuilder.Movie = movie;
    movieBuilder.Callback = callback;
    movieBuilder.Create(null);
  }
}
