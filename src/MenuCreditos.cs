/*
 * A credits menu that lists titled groups of lines and scrolls them with a finger drag plus a
 * constant upward drift. Init derives its spacings from the screen height through GetRealYPosition
 * and builds the header. It then calls AddTitle and AddName in display order; each call advances
 * m_nextTextPos and stores the new line's GUIText in m_texts. Update reads the touch position
 * every frame, turns its change into a vertical move, and shifts every stored line's pixelOffset
 * by that amount unless the first or last line has reached its limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuCreditos : BaseMenu
{
	private InputInterface			m_touchManager = null;
	private float m_power = 0;
	private float m_scrollMovement;
	
	private Vector2 m_prevPos;
	private Vector2 m_curPos;
	
	List<GUIText> m_texts = new List<GUIText>();
	private float m_topText;
	private float m_bottomText;
	
	private float m_lineSpace;
	private float m_parragraphSpace;
	private float m_initPos;
	private float m_nextTextPos;
	private float m_textXPos;
	
	

	public MenuCreditos ()
	{

	}
	
	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		m_touchManager = touchManager;
		
		
		// Negated so that subtracting it in Update adds a steady positive drift.
		m_scrollMovement = GetRealYPosition(70f) * -1f;
		m_lineSpace = GetRealYPosition(40f);
		m_parragraphSpace = GetRealYPosition(80f);
		// Unlike the vertical spacings, the x position is not scaled to the screen size.
		m_textXPos = 130;
		
		m_initPos = GetRealYPosition(300f);
		// Every AddTitle or AddName call adds one spacing to this running y before placing its
		// line.
		m_nextTextPos = m_initPos;
		
		//Background
		base.Init("UI/Textures/BG/bg_limpio", touchManager, menuManager);
		gameObject.name = "MenuCreditos";

		
		AddButtonOneImage(new Vector2(25f,27f), "ATRAS", "UI/Textures/Botones/btnVolver");
		AddDecorativeElement(new Vector2(0f, 0f), "BANDASUP", "UI/Textures/Varios/fondoTitu","", DecorativeElements.Static);
		// Widens the title band to the full screen width and moves it to x 0.
		Rect pixeInset = transform.Find("GUI_BANDASUP").transform.Find ("MainTexture").GetComponent<GUITexture>().pixelInset;
		pixeInset.width = Screen.width;
		transform.Find("GUI_BANDASUP").transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset = pixeInset;
		Vector3 pos = transform.Find("GUI_BANDASUP").transform.position;
		pos.x = 0;
		transform.Find("GUI_BANDASUP").transform.position = pos;
		
		AddTextParagraph(new Rect(121, 70, 477, 43), "CREDITS (Alphabetic order)", "Title", TextAlignment.Center, true);
		// Puts the title text at z 6 over its shadow at 5, with the back button texture in front
		// of both at 10.
		transform.Find("Title").transform.Find("text").transform.position = new Vector3(0,0,6);
		transform.Find("Title").transform.Find("Shadow_text").transform.position = new Vector3(0,0,5);
		transform.Find("GUI_ATRAS").transform.Find ("MainTexture").transform.localPosition = new Vector3(0, 0, 10);

		// The order of these calls is the order the lines appear in, because each call builds on
		// the previous position.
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
		AddName ("Diego Marín");
		AddName ("Álvaro Soto \"Alvarito\"");
		AddName ("Mario Peña \"Dibujín\"");
		AddName ("Víctor Lara \"Vito\"");
		AddName ("Adrián Bravo \"Bravito\"");
		
		
		AddTitle("RESERVES (Support Team)");
		AddName ("Jorge Pastor \"Pipo\"");
		AddName ("Nicolás Rey");
		AddName ("Gabriel de la Fuente-Arias \"Gabo\"");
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
		AddName ("Esteban Fuentes \"TEBAN\"");
		AddName ("Joaquín Ramiro Sanz");
		AddName ("Cristian Robles");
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

		// These are the starting limits; Update reads them again every frame before it tests the
		// bounds.
		m_topText = m_texts[0].pixelOffset.y;
		m_bottomText = m_texts[m_texts.Count - 1 ].pixelOffset.y;
	}
	
	
	private void AddTitle(string text)
	{
		// A title adds the larger paragraph spacing before itself, while a name adds only the line
		// spacing.
		m_nextTextPos += m_parragraphSpace;
		AddTextParagraph(new Rect(10, m_nextTextPos, 640, GetRealYPosition(100f)), text, text, TextAlignment.Center, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Medium);
		// Find returns the first child with this name, so each line's text also serves as its
		// lookup key.
		m_texts.Add(transform.Find(text).transform.Find("text").GetComponent<GUIText>());
	}
	
	private void AddName(string text)
	{	
		
		
		m_nextTextPos += m_lineSpace;
		AddTextParagraph(new Rect(m_textXPos, m_nextTextPos, 400, GetRealYPosition(50f)), text, text, TextAlignment.Center, false, Color.white, TextElement.FontSize.Small);
		m_texts.Add(transform.Find(text).transform.Find("text").GetComponent<GUIText>());
	}
	
	private float GetRealYPosition(float pos)
	{
		// Heights above 1300 multiply the base-resolution scale by 0.6, and heights below 959
		// multiply it by 1.5. From 959 to 1300 the result is pos × Screen.height /
		// BaseScreenRes.y.
		if (Screen.height > 1300)
			return pos / Blackboard.BaseScreenRes.y * Screen.height * .6f;
		else if ( Screen.height < 959 )
			return pos / Blackboard.BaseScreenRes.y * Screen.height * 1.5f;
		else return pos / Blackboard.BaseScreenRes.y * Screen.height;
	}
	
	private float GetRealXPosition(float pos)
	{
		return pos / Blackboard.BaseScreenRes.x * Screen.width;
	}
	
	
	protected override void Update ()
	{	
		base.Update ();
		// Stops when the first line no longer exists, for instance after its object has been
		// destroyed.
		if ( m_texts[0] == null )
			return;
		
		m_topText = m_texts[0].pixelOffset.y;
		m_bottomText = m_texts[m_texts.Count - 1 ].pixelOffset.y;

		m_prevPos = m_curPos;
		m_curPos = m_touchManager.GetCurrentPosition();
	
		Vector2 powerVector = m_curPos - m_prevPos;
		// A zero current or previous position counts as no touch, so the first frame of a drag
		// does not jump from the origin.
		if (m_curPos == Vector2.zero || m_prevPos == Vector2.zero)
			powerVector = Vector2.zero;

		float newPower = powerVector.y  * .9f;
		
		// With no drag, a scaled drift of 70 and a 0.02 s frame give 0 + 70 × 0.02 = 1.4 pixels of
		// upward movement.
		float finalMovement = newPower - m_scrollMovement * Time.deltaTime;
		Debug.Log ("TOP " + m_topText + "  BOTTOM: " + m_bottomText + "  DEV: " + newPower);

		// Downward moves are ignored while the first line is below three quarters of the screen
		// height, and upward moves are ignored while the last line is above a tenth. In either
		// case the method returns without moving any line.
		if ( m_topText < Screen.height * 0.75f)
		{
			if (finalMovement < 0)
				return;
		}
		
		if ( m_bottomText > Screen.height * 0.1f)
		{
			if ( finalMovement > 0)
				return;
		}
		
		for ( int i = 0; i < m_texts.Count; i++ )
		{
			Vector2 newPos = m_texts[i].pixelOffset;
			newPos.y += finalMovement;
			m_texts[i].pixelOffset = newPos;
		}
	}
}
