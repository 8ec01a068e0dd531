/// <summary>
/// Holds a single static method that takes a file path.
/// </summary>
public static class NoBackUpHelper
{
  public static void SetBackupAttribute(string path)
  {
  }
}
