/*
 * Builds a quit-confirmation screen when the component starts. It first frees cached textures,
 * then adds a background, logo and popup, a Yes and a No button with localized labels, a localized
 * warning and a title. Each button gets a ButtonControl whose OnEvent runs a delegate defined in
 * Start. Yes restores the time scale, ends the game through Court and opens the start screen; No
 * goes back to the in-game options screen without changing game state.
 */
using UnityEngine;

public class MenuConfirmaSalirNew : BaseScreen
{
	private void Start()
	{
		Event _yes_event = delegate(object _param)
		{
			// Set back to 1 so the next screen does not run at whatever time scale was active when
			// the player quit.
			Time.timeScale = 1;
			Court.EndMenuGame();
			RootControl.changeScreen ( "MenuInicioNew" );
		};

		TextureLibrary.FreeTextures ();
		addElement ( "Background", "UI/Textures/BG/bgX", new Vector3( 0.5f, 0.5f, -10f ), Anchor.center, null, true );
		addElement ( "Logo", "UI/Textures/Varios/logo", new Vector3( 0.5f, 0.71f, -8f ), Anchor.center, null, false );
		addElement ( "Popup", "UI/Textures/Varios/pop-up", new Vector3( 0.5f, 0.35f, -9f ), Anchor.center, null, true );

		GameObject si = addElement ( "Si", "UI/Textures/Botones/Btn_peqX", new Vector3( 0.5f, 0.4f, -8f ), Anchor.center, null, false );
		si.AddComponent < ButtonControl > ().OnEvent = _yes_event;
		// Passing si.transform makes the label a child of the Yes button.
		addText( "TextSi", LocalizationManager.GetTextById(129), new Rect( 0f, 0.06f, 0.406f, 0.0468f ),TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, si.transform );

		Event _no_event = delegate(object _param)
		{
			RootControl.changeScreen ( "MenuOpcionesInGameNew" );
		};

		GameObject no = addElement ( "No", "UI/Textures/Botones/Btn_peqX", new Vector3( 0.5f, 0.24f, -8f ), Anchor.center, null, false );
		no.AddComponent < ButtonControl > ().OnEvent = _no_event;
		addText( "TextNo", LocalizationManager.GetTextById(130), new Rect(0f, 0.06f, 0.406f, 0.0468f ),TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, no.transform );

		addText( "Advertencia", LocalizationManager.GetTextById(111), new Rect( 0.5f, 0.51f, 0.7f, 0.0468f ), TextAlignment.Center, false, Color.white, TextElement.FontSize.Medium );
		addText( "Title", LocalizationManager.GetTextById(128), new Rect( 0.5f, 0.935f, 0.65f, 0.0447f ), TextAlignment.Center, true, Color.white, TextElement.FontSize.Big );
	}
}
