/*
 * An auto-scrolling credits screen. Start frees textures, adds the background, title bar, back
 * button and title, then stacks titles and names inside a Container child. AddTitle and AddName
 * lower the running m_nextTextPos, starting from 0, by 0.08 and 0.04 before adding each line, and
 * keep every line in m_texts. Update raises each line's pixelOffset by m_speed pixels per second
 * and opens the options screen once the last line has scrolled past the top; the back button opens
 * the same screen at any time.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuCreditosNew : BaseScreen
{
	Transform container;
	List<GameObject> m_texts = new List<GameObject>();
	float m_speed;
	float m_lastPos;
	float m_nextTextPos;
	
	private void Start()
	{
		m_backButtonScreen = "MenuOpcionesNew";
		
		Event _back_event = delegate(object _param)
		{
			RootControl.changeScreen ( "MenuOpcionesNew" );
		};
		
		TextureLibrary.FreeTextures();
		// Scroll speed in pixels per second, tied to the screen height: a 1080-pixel-high screen
		// gives 168.75.
		m_speed = 0.15625f * Screen.height;
		
		container = new GameObject("Container").transform;
		container.parent = transform;
		// Every credit line is created under this object rather than under the screen itself.
		container.transform.position = new Vector3(0, 0.16f, 0);
		
		addElement ( "Background", "UI/Textures/BG/bg_limpio", new Vector3( 0.5f, 0.5f, -10f ), Anchor.center, null, true );
		addElement ( "Barra", "UI/Textures/Varios/fondoTitu", new Vector3( 0.5f, 0.92f, 1.1f ), Anchor.center, null, true );
		
		GameObject back = addElement ( "Atras", "UI/Textures/Botones/btnVolver", new Vector3( 0.1f, 0.92f, 1.2f ), Anchor.center, null, false );
		back.AddComponent < ButtonControl > ().OnEvent = _back_event;
		
		changeZText(addText( "Title", "CREDITS (Alphabetic order)", new Rect( 0.5f, 0.935f, 0.7f, 0.0447f ), TextAlignment.Center, true, null, TextElement.FontSize.Auto), 1.3f );
		
		
		AddTitle("SOUL HEAD COACHS");
		AddName("Tomás Ribera");
		AddName("Luis Serrano");
		
		AddTitle("SECOND ASSISTANT COACH");
		AddName("Andrés Molina");
		
		AddTitle("PLAY MAKERS (Design)");
		AddName ("Pedro Navas \"Pepo\"");
		AddName ("Laura Cortés \"Lulú\"");
		
		AddTitle("POWER FORWARDS (Development)");
		AddName ("Rubén Castro");
		AddName ("Hugo Vidal");
		AddName ("Sergio \"El Grande\" Ruiz ");
		
		AddTitle("CENTERS (Artists)");
		AddName ("Iván Herrera");
		AddName ("Gabriel de la Fuente-Arias \"Gabo\"");
		AddName ("Diego Marín");
		AddName ("Álvaro Soto \"Alvarito\"");
		AddName ("Mario Peña \"Dibujín\"");
		AddName ("Víctor Lara \"Vito\"");
		AddName ("Adrián Bravo \"Bravito\"");
		
		AddTitle("RESERVES (Support Team)");
		AddName ("Jorge Pastor \"Pipo\"");
		AddName ("Nicolás M. Rey");
		AddName ("Ignacio Prieto \"Iñi\"");
		
		AddTitle("SPEAKER (Musician)");
		AddName ("Manuel de los Ríos");
		
		AddTitle("CHEERLEADERS (I+D, Marketing & Sales)");
		AddName ("Elena Vega \"Nena\"");
		AddName ("Ramón Gallardo \"Moncho\"");
		AddName ("Felipe Cano");
		AddName ("Noelia Campos \"Chispita\"");
		
		AddTitle("GROUPIES & FANS");
		AddName ("Samuel Ortiz \"Chispito\"");
		AddName ("Rafael Montes");
		AddName ("Xoán Barrios");
		AddName ("Julián Mora \"Flecha\"");
		AddName ("Héctor Luis Benítez \"HL\"");
		AddName ("Simón Delacroix");
		AddName ("Esteban Fuentes \"TebanEF\"");
		AddName ("Joaquín Ramiro Sanz");
		AddName ("Cristian Robles \"Novato\"");
		AddName ("Patricia Luna");
		AddName ("Jaime Rosales");
		AddName ("Marcelo Quintana \"Rizos\"");
		AddName ("Teodoro Villalba \"Teo\"");
		
		AddTitle("ARBITRAL TRIBUNAL");
		AddName ("Sofía Crespo \"Sofi\"");
		AddName ("Lorenzo Ibarra"); 
		AddName ("Arturo Méndez del Valle");
		AddName ("Carmen Aguado");
		AddName ("Fabián Escobar \"Fabi\"");
		
		AddTitle("Thanks for playing!!!");
		AddTitle("Prineren Games SL");
	}
	
	private void AddTitle(string text)
	{
		m_nextTextPos -= 0.08f;
		// All lines share the name "Title"; Update uses the objects kept in m_texts rather than
		// looking them up by name.
		m_texts.Add(addText( "Title", text, new Rect( 0.5f, m_nextTextPos, 1, 0.0447f ), TextAlignment.Center, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Medium, container ));
	}
	
	private void AddName(string text)
	{	
		m_nextTextPos -= 0.04f;
		m_texts.Add(addText( "Title", text, new Rect( 0.5f, m_nextTextPos, 1, 0.0447f ), TextAlignment.Center, false, Color.white, TextElement.FontSize.Small, container ));
	}
	
	private void Update()
	{
		ManualUpdate();
		
		for(int t = 0; t < m_texts.Count; t++)
		{
			Vector2 pixelOffset = m_texts[t].GetComponent<GUIText>().pixelOffset;
			// The step keeps its fraction of a pixel, so the speed holds at any frame rate.
			pixelOffset.y += Time.deltaTime * m_speed;
			
			m_texts[t].GetComponent<GUIText>().pixelOffset= pixelOffset;
		}
		
		// Screen y of the last line: its transform y as a fraction of the height plus its pixel
		// offset. At y 0.1 on a 1000-pixel screen, that is 100 plus the offset.
		m_lastPos = ((m_texts[m_texts.Count-1].transform.position.y * Screen.height) + m_texts[m_texts.Count-1].GetComponent<GUIText>().pixelOffset.y);
		
		// The options screen opens once this passes the height plus 50 pixels; in the example,
		// that happens when the offset goes past 950.
		if ( m_lastPos > Screen.height + 50)
		{
			RootControl.changeScreen("MenuOpcionesNew");
		}
		
	}
}
