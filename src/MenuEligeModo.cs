/*
 * Init frees cached textures, sets the background, and adds a back button, the challenge and
 * survival mode buttons, a localized title and the logo.
 */
using UnityEngine;

public class MenuEligeModo : BaseMenu
{

	public MenuEligeModo ()
	{

	}
	
	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		TextureLibrary.FreeTextures();
		//Background
		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuEligeModo";
		
		
		AddButtonOneImage(new Vector2(25f,28f), "ATRAS", "UI/Textures/Botones/btnVolver");
		AddButtonOneImage(new Vector2(74f, 413f), "CHALLENGE", "UI/Textures/Botones/btnShotDuel");
		AddButtonOneImage(new Vector2(74f, 640f), "SURVIVAL", "UI/Textures/Botones/btnSurvivalChallenge");
		AddTextParagraph(new Rect(131,70,377,43), LocalizationManager.GetTextById(24), "Title", TextAlignment.Center, true);

		AddDecorativeElement(new Vector2(137, 157), "Logo", "UI/Textures/Varios/logo", "", DecorativeElements.Static);
		// Sets the logo texture's world position to z 1, which also resets its x and y to 0.
		gameObject.transform.Find("GUI_Logo").gameObject.transform.Find ("MainTexture").GetComponent<GUITexture>().transform.position = new Vector3(0,0,1);

	}
	
}
