/*
 * Mode-selection screen built in Start. It has a back button to the start screen and three mode
 * buttons. Each button is wired through ButtonControl.OnEvent to a delegate that first sets the
 * mode on Court and then changes screen.
 */
using UnityEngine;

public class MenuEligeModoNew : BaseScreen
{
	private void Start()
	{
		// Same target as the Atras button's delegate.
		m_backButtonScreen = "MenuInicioNew";
		
		Event _back_event = delegate(object _param)
		{
			RootControl.changeScreen ( "MenuInicioNew" );
		};

		// The Valbeza mode goes to its own login screen instead of player selection.
		Event _valbeza_event = delegate(object _param)
		{
			Court.SetGameMode(Game.GameMode.Valbeza);
			RootControl.changeScreen ( "MenuLoginValbeza" );
		};

		// Challenge and Survival both open the player-selection screen; only the mode stored on
		// Court tells them apart.
		Event _challenge_event = delegate(object _param)
		{
			Court.SetGameMode(Game.GameMode.Challenge);
			RootControl.changeScreen ( "MenuSeleccionJugadorNew" );
		};

		Event _survival_event = delegate(object _param)
		{
			Court.SetGameMode(Game.GameMode.Survival);
			RootControl.changeScreen ( "MenuSeleccionJugadorNew" );
		};

		TextureLibrary.FreeTextures();
		addElement ( "Background", "UI/Textures/BG/bgX", new Vector3( 0.5f, 0.5f, -10f ), Anchor.center, null, true );

		GameObject back = addElement ( "Atras", "UI/Textures/Botones/btnVolver", new Vector3( 0.1f, 0.92f, -8f ), Anchor.center, null, false );
		back.AddComponent < ButtonControl > ().OnEvent = _back_event;

		// The three mode buttons stack down the centre column at y 0.72, 0.48 and 0.239.
		GameObject valbeza = addElement ( "Valbeza", "UI/Textures/Botones/btnValbeza", new Vector3( 0.5f, 0.72f, -8f ), Anchor.center, null, false );
		valbeza.AddComponent < ButtonControl > ().OnEvent = _valbeza_event;
		
		GameObject challenge = addElement ( "Challenge", "UI/Textures/Botones/btnShotDuel", new Vector3( 0.5f, 0.48f, -8f ), Anchor.center, null, false );
		challenge.AddComponent < ButtonControl > ().OnEvent = _challenge_event;
		
		GameObject survival = addElement ( "Survival", "UI/Textures/Botones/btnSurvivalChallenge", new Vector3( 0.5f, 0.239f, -8f ), Anchor.center, null, false );
		survival.AddComponent < ButtonControl > ().OnEvent = _survival_event;

		addText( "Title", LocalizationManager.GetTextById(24), new Rect( 0.5f, 0.935f, 0.52f, 0.0447f ), TextAlignment.Center, true, null, TextElement.FontSize.Auto );
		
	}
}
