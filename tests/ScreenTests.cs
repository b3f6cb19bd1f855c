using UnityEngine;
using Xunit;

public class ScreenTests : Scene
{
    [Fact]
    public void MainMenuHoldsItsButtons()
    {
        RootControl.changeScreen("MenuInicioNew");
        Frames();
        foreach (string button in new[] { "Web", "Opciones", "Silencio", "Jugar", "Dudes", "Ranking" })
            Assert.NotNull(Find(button).GetComponent<ButtonControl>());
    }
}
