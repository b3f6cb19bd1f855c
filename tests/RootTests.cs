/*
 * Runs the built player as a separate dotnet process, feeds it text commands on standard input and
 * checks what it prints.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class RootTests
{
    /// <summary>Runs the player with these commands and returns what it printed.</summary>
    static string Play(string commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Player.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        // Port 9 on the local host is given as the proxy, so the player's HTTP gets no answer.
        start.Environment["http_proxy"] = "http://127.0.0.1:9";
        using (Process player = Process.Start(start))
        {
            player.StandardInput.Write(commands);
            player.StandardInput.Close();
            string output = player.StandardOutput.ReadToEnd();
            player.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void ThePlayerStartsTheMainMenu()
    {
        // Closing standard input ends the commands. Each "show" prints the screen's textures, so
        // the two shows before and after the other commands must print each main-menu button
        // twice.
        string output = Play("show\ntap 64 854\nscreen MenuRecordsNew\nshow\nkey Escape\n");
        foreach (string button in new[] { "Web", "Opciones", "Silencio", "Jugar", "Dudes", "Ranking" })
            Assert.Equal(2, output.Split("texture " + button + " ").Length - 1);
        Assert.Contains("OpenURL: http://www.gamestudio.example/", output);
        Assert.Contains("Screen not in this build: MenuRecordsNew", output);
        Assert.Contains("Application.Quit", output);
    }
}
