/*
 * Lays out a pixel-positioned confirm-exit menu in Init, after base.Init has set the background
 * and the input and menu references. It adds a title, logo, popup and warning text, then an EXIT
 * and a BACK button, each with a caption placed from the button's own ratio offset and a Yes/No
 * label. Several children are fetched by name after creation to change their z, so renaming any
 * created element breaks these Find calls.
 */
using UnityEngine;

public class MenuConfirmarSalir : BaseMenu
{
	public MenuConfirmarSalir ()
	{

	}
	
	/// <summary>
	/// The constructor does nothing, so the menu has no content until Init runs.
	/// </summary>
	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		//Background
		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuConfirmaSalir";

		AddTextParagraph(new Rect(82, 70, 477, 43), LocalizationManager.GetTextById(128), "Title", TextAlignment.Center, true);
		AddDecorativeElement(new Vector2(137, 157), "Logo", "UI/Textures/Varios/logo", "", DecorativeElements.Static);
		// Only a ratio that compares exactly equal to 1.8f puts the popup at y 420; every other
		// ratio uses 387.
		if ( Utils.GetScreenRatio() == 1.8f)
			AddDecorativeElement(new Vector2(71, 420), "POPUP", "UI/Textures/Varios/pop-up", "", DecorativeElements.Static);
		else 
			AddDecorativeElement(new Vector2(71, 387), "POPUP", "UI/Textures/Varios/pop-up", "", DecorativeElements.Static);

		AddTextParagraph(new Rect(68, 481, 483, 300), LocalizationManager.GetTextById(111), "AyudaBotonText", TextAlignment.Center, false, Color.white, TextElement.FontSize.Medium);
		// Moves the warning text to z 5 inside its paragraph.
		transform.Find("AyudaBotonText").transform.Find("text").transform.localPosition = new Vector3(0, 0, 5);

		AddButtonOneImage(new Vector2(171, 526), "EXIT", "UI/Textures/Botones/btn_peqX");
		Vector2 exitOffset = transform.Find("GUI_EXIT").GetComponent<GuiElement>().GetRatioOffset();
		// Half the vertical offset is taken off the caption's y: an offset of 40 becomes 20, so
		// the caption sits at 514 instead of 534.
		exitOffset.y /= 2;
		transform.Find("GUI_EXIT").transform.Find ("MainTexture").localPosition = new Vector3(0, 0, 6);
		AddTextParagraph(new Rect(80, 534 - exitOffset.y, 480, 45), LocalizationManager.GetTextById(116), "YesButton", TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);
		AddTextParagraph(new Rect(254, 584, 120, 50), LocalizationManager.GetTextById(129), "YES", TextAlignment.Center, true, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);
		// Label z 7 is above the button texture's 6, because legacy GUI elements draw a higher z
		// in front.
		transform.Find("YES").transform.Find("text").transform.localPosition = new Vector3(0, 0, 7);
		
		AddButtonOneImage(new Vector2(171, 667), "BACK", "UI/Textures/Botones/btn_peqX");
		// The offset is read right after the button is made, but it is only halved further down,
		// after the NO label has been placed.
		Vector2 backOffset = transform.Find("GUI_BACK").GetComponent<GuiElement>().GetRatioOffset();
		transform.Find("GUI_BACK").transform.Find ("MainTexture").localPosition = new Vector3(0, 0, 6);
		AddTextParagraph(new Rect(254, 726, 120, 50), LocalizationManager.GetTextById(130), "NO", TextAlignment.Center, true, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);
		transform.Find("NO").transform.Find("text").transform.localPosition = new Vector3(0, 0, 7);
		
		// Halved the same way as for EXIT, so an offset of 40 puts the caption at 617 - 20 = 597.
		backOffset.y /= 2;
		AddTextParagraph(new Rect(80, 617 - backOffset.y, 480, 45), LocalizationManager.GetTextById(117), "NoButton", TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);
	}


}
