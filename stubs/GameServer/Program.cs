// Stand-in for the game's servers (ApServer web API, SrcServer downloads, AdServer, InquireServer).
// Reached as the http_proxy target: each request is answered by its path, whatever the host:
// "/a/b.php" from data/a/b.php.json (a web page from data/a/b.php.html), "/x/y.zip" from the zip built at start from the folder data/zips/x/y.zip/,
// any other "*.png"/"*.jpg" with a blank image; anything else is 404.
using System.IO.Compression;
using Microsoft.Data.Sqlite;

public static class Program
{
	// A 1x1 transparent PNG: placeholder art (.png/.jpg files in zips, and any .png/.jpg path not found).
	private static readonly byte[] BlankPng = Convert.FromBase64String(
		"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

	public static void Main(string[] args)
	{
		Build(args).Run();
	}

	/// <summary>
	/// Builds the server. Address: --urls (or ASPNETCORE_URLS), else 127.0.0.1 on --port / PORT, else 8080.
	/// Data folder: --data, else data/ beside the program.
	/// </summary>
	public static WebApplication Build(string[] args)
	{
		var builder = WebApplication.CreateSlimBuilder(args);
		builder.Logging.ClearProviders();
		if (string.IsNullOrEmpty(builder.Configuration["urls"]))
		{
			string port = builder.Configuration["port"] ?? Environment.GetEnvironmentVariable("PORT") ?? "8080";
			builder.WebHost.UseUrls("http://127.0.0.1:" + port);
		}
		string dataDir = Path.GetFullPath(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data"));
		IDictionary<string, byte[]> zips = BuildZips(Path.Combine(dataDir, "zips"));

		var app = builder.Build();
		app.Run(async context =>
		{
			string path = context.Request.Path.Value.Trim('/');
			if (zips.TryGetValue(path, out byte[] zip))
			{
				context.Response.ContentType = "application/zip";
				await context.Response.Body.WriteAsync(zip);
				return;
			}
			string file = Path.Combine(dataDir, path + ".json");
			if (path.Length > 0 && File.Exists(file))
			{
				context.Response.ContentType = "application/json; charset=utf-8";
				await context.Response.SendFileAsync(file);
				return;
			}
			if (path.Length > 0 && File.Exists(file = Path.Combine(dataDir, path + ".html")))
			{
				context.Response.ContentType = "text/html; charset=utf-8";
				await context.Response.SendFileAsync(file);
				return;
			}
			if (IsImage(path))
			{
				context.Response.ContentType = "image/png";
				await context.Response.Body.WriteAsync(BlankPng);
				return;
			}
			context.Response.StatusCode = 404;
		});
		return app;
	}

	/// <summary>
	/// Each folder under zips/ whose name ends in ".zip" is zipped and served at its path below zips/.
	/// </summary>
	private static IDictionary<string, byte[]> BuildZips(string zipsDir)
	{
		var zips = new Dictionary<string, byte[]>();
		if (Directory.Exists(zipsDir))
		{
			foreach (string dir in Directory.GetDirectories(zipsDir, "*.zip", SearchOption.AllDirectories))
			{
				zips[Path.GetRelativePath(zipsDir, dir).Replace('\\', '/')] = BuildZip(dir);
			}
		}
		return zips;
	}

	/// <summary>
	/// Zip entries: "X.sql" becomes the SQLite file "X" built from it, "_blank.txt" lists placeholder
	/// files (one path a line) written as a blank PNG image or an empty file, every other file goes in as it is.
	/// </summary>
	private static byte[] BuildZip(string dir)
	{
		var stream = new MemoryStream();
		using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
		{
			foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
			{
				string name = Path.GetRelativePath(dir, file).Replace('\\', '/');
				if (Path.GetFileName(file) == "_blank.txt")
				{
					string folder = Path.GetDirectoryName(name).Replace('\\', '/');
					foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
					{
						string entry = (folder.Length > 0 ? folder + "/" : "") + line.Trim();
						Add(archive, entry, IsImage(entry) ? BlankPng : new byte[0]);
					}
				}
				else if (name.EndsWith(".sql"))
				{
					Add(archive, name.Substring(0, name.Length - 4), BuildSqlite(file));
				}
				else
				{
					Add(archive, name, File.ReadAllBytes(file));
				}
			}
		}
		return stream.ToArray();
	}

	private static bool IsImage(string name)
	{
		return name.EndsWith(".png") || name.EndsWith(".jpg");
	}

	private static void Add(ZipArchive archive, string name, byte[] bytes)
	{
		using (Stream entry = archive.CreateEntry(name).Open())
		{
			entry.Write(bytes);
		}
	}

	private static byte[] BuildSqlite(string sqlFile)
	{
		string tmp = Path.Combine(Path.GetTempPath(), "gameserver-" + Guid.NewGuid() + ".sqlite");
		using (var connection = new SqliteConnection("Data Source=" + tmp + ";Pooling=False"))
		{
			connection.Open();
			using (var command = connection.CreateCommand())
			{
				command.CommandText = File.ReadAllText(sqlFile);
				command.ExecuteNonQuery();
			}
		}
		byte[] bytes = File.ReadAllBytes(tmp);
		File.Delete(tmp);
		return bytes;
	}
}
