/*
 * Builds the options screen once, at Start: background, logo, a back button and two buttons that
 * open the language and credits screens through RootControl, with localised labels.
 */
using UnityEngine;

/// <summary>
/// Options screen: goes back to the main menu, or on to the language and credits screens.
/// </summary>
public class MenuOpcionesNew : BaseScreen
{
	private void Start()
	{
		m_backButtonScreen = "MenuInicioNew";

		// Clears the shared texture cache, so the loads below read the textures again.
		TextureLibrary.FreeTextures();
		// Stretched to the screen height, at z -10 behind the -8 elements.
		addElement ( "Background", "UI/Textures/BG/bgX", new Vector3( 0.5f, 0.5f, -10f ), Anchor.center, null, true );
		addElement ( "Logo", "UI/Textures/Varios/logo", new Vector3( 0.5f, 0.71f, -8f ), Anchor.center, null, false );

		GameObject back = addElement ( "Atras", "UI/Textures/Botones/btnVolver", new Vector3( 0.1f, 0.92f, -8f ), Anchor.center, null, false );
		back.AddComponent < ButtonControl > ().OnEvent = delegate(object _param) { RootControl.changeScreen ( "MenuInicioNew" ); };

		GameObject idiomas = addElement ( "Idiomas", "UI/Textures/Botones/Btn_peqX", new Vector3( 0.5f, 0.41f, -8f ), Anchor.center, null, false );
		idiomas.AddComponent < ButtonControl > ().OnEvent = delegate(object _param) { RootControl.changeScreen ( "MenuIdiomasNew" ); };
		// The label is a child of the button, so its rectangle's x and y are offsets from the
		// button's position.
		addText( "TextIdiomas", LocalizationManager.GetTextById(10), new Rect( 0f, 0.06f, 0.406f, 0.0468f ), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, idiomas.transform );

		GameObject creditos = addElement ( "Creditos", "UI/Textures/Botones/Btn_peqX", new Vector3( 0.5f, 0.25f, -8f ), Anchor.center, null, false );
		creditos.AddComponent < ButtonControl > ().OnEvent = delegate(object _param) { RootControl.changeScreen ( "MenuCreditosNew" ); };
		addText( "TextCreditos", LocalizationManager.GetTextById(12), new Rect( 0f, 0.06f, 0.406f, 0.0468f ), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, creditos.transform );

		// Auto size with the shadow: 0.0447 of the screen height, times 0.8.
		addText( "Title", LocalizationManager.GetTextById(9), new Rect( 0.5f, 0.935f, 0.52f, 0.0447f ), TextAlignment.Center, true, null, TextElement.FontSize.Auto );
	}
}
