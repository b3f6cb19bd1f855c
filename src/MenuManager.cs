/*
 * Switches between the older menus by name: the name a button hands over is mapped to a menu
 * class, that class is found by reflection in this assembly, the current menu is destroyed and the
 * new one is created and initialised. Names that match no BaseMenu subclass are logged, and the
 * current menu stays.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the older BaseMenu menus: creates the input and MenuInicio, and changes menu by the button
/// names the menus hand to ChangeState.
/// </summary>
public class MenuManager : MonoBehaviour
{
    InputInterface m_touchManager;
    BaseMenu m_currentMenu;

    void Start()
    {
        m_touchManager = new GameObject("InputInterface").AddComponent<InputInterface>();
        ChangeState("MenuInicio");
    }

    public void ChangeState(string state)
    {
        string menuName = state;
        if (state == "JUGAR")
            menuName = "MenuEligeModo";
        else if (state == "ATRAS" && m_currentMenu is MenuEligeModo)
            menuName = "MenuInicio";
        else if (state == "EXIT" && m_currentMenu is MenuConfirmarSalir)
        {
            Court.EndMenuGame();
            menuName = "MenuInicio";
        }

        System.Type menuType = GetType().Assembly.GetType(menuName);
        if (menuType == null || !menuType.IsSubclassOf(typeof(BaseMenu)))
        {
            Debug.Log("Menu not in this build for: " + state);
            return;
        }

        if (m_currentMenu)
            Destroy(m_currentMenu.gameObject);
        m_currentMenu = (BaseMenu)new GameObject(menuName).AddComponent(menuType);
        // Each menu class must declare its own public Init taking a string, the input and this
        // manager. The button name goes in as the string.
        menuType.GetMethod("Init", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Invoke(m_currentMenu, new object[] { state, m_touchManager, this });
    }
}
