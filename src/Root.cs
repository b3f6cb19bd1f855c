using UnityEngine;

/// <summary>
/// Start component of the game's scene: sets the screen ratio, starts tracking, the input and the
/// banner, and opens the main menu. Quitting saves the tracking events that were not sent.
/// </summary>
public class Root : MonoBehaviour
{
    public enum ApplicationState
    {
        Menus = 1,
        MenusInGame,
        InGame
    }

    public static Root instance;

    public ApplicationState appState = ApplicationState.Menus;

    void Start()
    {
        instance = this;
        Blackboard.Ratio = (float)Screen.width / Screen.height;

        BIInterface.Init();

        InputInterface input = new GameObject("InputInterface").AddComponent<InputInterface>();
        new GameObject("AdManager").AddComponent<AdManager>().Init(input);

        RootControl.changeScreen("MenuInicioNew");
    }

    void OnApplicationQuit()
    {
        BIInterface.SaveEventsToDisk();
    }
}

/// <summary>
/// Moves between the BaseScreen screens: the current one is destroyed and the one named is created.
/// </summary>
public static class RootControl
{
    static GameObject m_currentScreen;

    public static void changeScreen(string screenName)
    {
        System.Type screenType = typeof(RootControl).Assembly.GetType(screenName);
        if (screenType == null || !screenType.IsSubclassOf(typeof(BaseScreen)))
        {
            Debug.Log("Screen not in this build: " + screenName);
            return;
        }

        Object.Destroy(m_currentScreen);
        m_currentScreen = new GameObject(screenName);
        m_currentScreen.AddComponent(screenType);
    }
}
