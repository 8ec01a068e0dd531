using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Xunit;

// Runs the game as stubs/play does: the GameServer stand-in on a loopback port, and the Player (the host stand-in)
// reached through it as http_proxy, fed typed commands; returns what the Player printed.
public sealed class GameRun : IDisposable
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	public readonly string ServerData;
	WebApplication server;
	string proxy;

	public GameRun(Action<string> editServerData = null)
	{
		ServerData = Path.Combine(Data, "server");
		CopyDirectory(Path.Combine(AppContext.BaseDirectory, "data"), ServerData);
		if (editServerData != null) editServerData(ServerData);
		StartServer();
	}

	public void StartServer()
	{
		server = Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", ServerData });
		server.StartAsync().GetAwaiter().GetResult();
		proxy = server.Urls.First();
	}

	public void StopServer()
	{
		server.StopAsync().GetAwaiter().GetResult();
		server.DisposeAsync().AsTask().GetAwaiter().GetResult();
	}

	// Starts the Player on this run's data folder, types the commands, and returns its output once it ends.
	public string Play(params string[] commands)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet");
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		info.ArgumentList.Add(Path.Combine(Data, "player"));
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		info.Environment["http_proxy"] = proxy;
		info.Environment["HTTP_PROXY"] = proxy;
		info.Environment["no_proxy"] = "";
		info.Environment["NO_PROXY"] = "";
		using (Process player = Process.Start(info))
		{
			Task<string> output = player.StandardOutput.ReadToEndAsync();
			Task<string> errors = player.StandardError.ReadToEndAsync();
			foreach (string command in commands) player.StandardInput.WriteLine(command);
			player.StandardInput.Close();
			if (!player.WaitForExit(120000))
			{
				player.Kill(true);
				throw new TimeoutException("Player did not end:\n" + output.Result);
			}
			return output.Result + errors.Result;
		}
	}

	public void Dispose()
	{
		try { StopServer(); } catch (Exception) { }
		try { Directory.Delete(Data, true); } catch (Exception) { }
	}

	static void CopyDirectory(string from, string to)
	{
		foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
			Directory.CreateDirectory(dir.Replace(from, to));
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			File.Copy(file, file.Replace(from, to));
	}
}

// The tests that host the game in the test process share its static state, so they run alone, after the Player runs.
[CollectionDefinition(Name, DisableParallelization = true)]
public class InProcessGame
{
	public const string Name = "In-process game";
}
