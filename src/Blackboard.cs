/*
 * Shared static game settings and state: ranking ids, game times, shot limits, UI colors, font
 * sizes and fonts, base resolution, a random ball torque, the screen ratio, the last opened ad
 * link, the platform and a match counter stored in PlayerPrefs. All fields are public and writable
 * from anywhere.
 */
using UnityEngine;

public static class Blackboard
{
	//RANKINGS IDS
	public static int rankingChallengeId = 1;
	public static int rankingSurvivalPointsId = 2;
	public static int rankingSurvivalTimeId = 3; 
    public static int rankingValbezaId = 4;

    public static bool ratioAdaptedToWidth = false;
	public static float xRatio;
	public static float yRatio;

	public static int challengeGameTime = 60;
    public static int survivalGameTime = 30;

    public static float failedShotLimit = 65;
    public static float scoredShotLimit = 80;
    public static float trailShotLimit = 100;

	public static Color colorBlueButtonMenu = new Color (0.17647f, 0.20784f, 0.2549f);
	public static Color colorOrangeInGame = new Color (1f, 0.653f, 0f);
	public static Color colorScoreInGame = new Color (1f, 0.596f, 0f);
	public static Color colorTimeInGame = new Color (0f, 0.666f, 1f);
	public static Color colorBlueTimeInGame = new Color (0.372f, 0.741f, 1f);
	public static Color colorBlueTimeInGameStrong = new Color(0f, 0.455f, 1f);
	public static Color colorFeedbackMessageShadow = new Color(0f, 0.078f, 1f);
	public static Color colorPinkPrineren = new Color (1f, 0.4314f, 0.851f);
	public static Color colorBrownMenu = new Color (0.3568f, 0.1411f, 0f, 1f);
    public static Color colorGreenIngame = new Color (0f, 1f, 0f);


    public static int smallFontSize;
    public static int medFontSize;
    public static int bigFontSize;
    public static int ingameFontSize;

    /// <summary>
    /// Base layout is 640x960, and the banner is 640x100 in the same units.
    /// </summary>
    public static Vector2 BaseScreenRes = new Vector2(640, 960);
	public static Vector2 BannerSize = new Vector2(640, 100);

    public static Vector3 scoreNotification;

	public static Vector3 fireBallPos = new Vector3(-0.007f, 0.1642f, -0.2698021f);

	public static Vector3 GetBallTorque()
	{
		// Random.value is between 0 and 1, so x runs from -15 (value 0) to -35 (value 1); y and z
		// each fall between -4 and 4.
		return new Vector3(Random.value * -20f - 15f, Random.Range(-4f, 4f), Random.Range(-4f, 4f));
	}

    /// <summary>
    /// AdManager.LoadDefaultBanners reads this to choose the default banner file.
    /// </summary>
    public static float Ratio { get; set; }

    public enum ShootType
    {
        Ok = 1,
        Ko,
        Perfect
    }

    public static Font m_apexNewMedium;
    public static Font m_apexNewBold;
    public static Font m_tonduInGame;

    public static int numberOfPlayers = 12;

    public static int CoinsFirstGame = 5;

    /// <summary>
    /// Written when a banner is tapped, then read by BIInterface to build the Publicidad URL.
    /// </summary>
    public static string LastAdUrlOpened = string.Empty;

    public static BIInterface.PlatformEvent m_platform;

    public static BIInterface.PlatformEvent GetPlatform ()
    {
        // Returns android whatever m_platform holds.
        return BIInterface.PlatformEvent.android;
    }
	
	public static float GetMatchId()
	{
		// PlayerPrefs.GetFloat returns 0 when the key is absent, so the match id is 0 before the
		// first AddNewMatch.
		return PlayerPrefs.GetFloat("GamesPlayed");
	}
	
	public static void AddNewMatch()
	{
		// The first call turns 0 into 1.
		float matchCount = PlayerPrefs.GetFloat("GamesPlayed");
		matchCount++;
		PlayerPrefs.SetFloat("GamesPlayed", matchCount);
	}
}
