/*
 * Init frees cached textures, sets up the menu on a tinted background, adds a SIGUIENTE button and
 * shows a "create your team" image chosen by language, centred on screen. Update only forwards to
 * BaseMenu.
 */
using UnityEngine;

public class MenuCreateYourTeam : BaseMenu 
{
	private InputInterface		m_touchManager = null; 
	public MenuCreateYourTeam ()
	{

	}

	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		
		TextureLibrary.FreeTextures();
		base.Init("UI/Textures/BG/matiz", touchManager, menuManager);
		gameObject.name = "MenuCreateYourTeam";

		AddButtonOneImage(new Vector2(503f,25), "SIGUIENTE", "UI/Textures/Botones/btnSiguiente");
		// Stretches the background inset to cover the whole screen in pixels.
		transform.FindChild("background").GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f,Screen.width, Screen.height);
		
		// Language 1 picks the ENG image; every other value falls back to the SPA one.
		if (GameConfig.GetLanguage() == 1)
			AddDecorativeElement(Vector2.zero, "CreateYourTeam", "UI/Textures/Varios/CreateYourTeamENG","", DecorativeElements.Static);
		else 
			AddDecorativeElement(Vector2.zero, "CreateYourTeam", "UI/Textures/Varios/CreateYourTeamSPA","", DecorativeElements.Static);

		Rect baseRect =transform.FindChild("GUI_CreateYourTeam").transform.FindChild ("MainTexture").GetComponent<GUITexture>().pixelInset;
		// Centres the image in pixels: a 640-wide texture on a 1080-wide screen gets x = (1080 -
		// 640) / 2 = 220.
		baseRect.x = (Screen.width - baseRect.width) / 2f;
		baseRect.y = (Screen.height - baseRect.height) / 2f;
		transform.FindChild("GUI_CreateYourTeam").transform.FindChild("MainTexture").GetComponent<GUITexture>().pixelInset = baseRect;
		// Zeroing both transforms leaves the pixel inset alone to decide where the image lands.
		transform.FindChild("GUI_CreateYourTeam").transform.position = Vector3.zero;
		transform.FindChild("GUI_CreateYourTeam").transform.FindChild("MainTexture").position = Vector3.zero;
	}


	protected override void Update ()
	{	
		base.Update ();
	}
}
