/*
 * Shared UI helper singleton: an inspector-set palette of named colors and challenge sprites, plus
 * lookups that map game enums (challenge, mission, currency, store pack, car part, breakable,
 * prize) to localization keys, localized text, icon strings and sprite names. The lookups return a
 * fallback value for unmatched input instead of throwing, and the fallback differs per method
 * (empty string, "Null", "missing", "Falta Clave", a default struct). Two coroutine helpers
 * animate a label's number or a sprite's fill over unscaled time. The number animation formats
 * with the CultureInfo built in OnEnable.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

public class GUIUtils : Singleton<GUIUtils>
{
	#region Constantes
	/// <summary>
	/// Number format culture for the counting effect, created in OnEnable as Icelandic (is-IS),
	/// whose N0 format groups thousands with periods, e.g. 12345 shows as 12.345.
	/// </summary>
	public CultureInfo ci;
	
	public bool TESTLOCALIZATION;
	public bool enableConsoleLogs;
	
	#region CONSTANTS
	
	/// <summary>
	/// Icon strings returned by both challenge-icon lookups; Pursuit has no constant, and both
	/// lookups give it an empty string.
	/// </summary>
	public const string CHALLENGE_SPRINT_ICON = "4";
	public const string CHALLENGE_GHYMKANA_ICON = "5";
	public const string CHALLENGE_SEARCH_ICON = "6";
	public const string CHALLENGE_RADAR_ICON = "7";
	
	#endregion
	#endregion
	
	#region Sprites
	
	/// <summary>
	/// Sprites returned by GetChallengeSprite; sprint doubles as the fallback for any type without
	/// its own sprite.
	/// </summary>
	[Header("Challenge Sprites")]
	public Sprite radar;
	public Sprite sprint;
	public Sprite search;
	public Sprite gymkhana;
	
	#endregion
	#region Colores
	
	/// <summary>
	/// Palette assigned in the inspector; VerdeAguaClaro and GrisDeseleccionado are the selected
	/// and unselected label colors used by the GUILabelSelectedColor components.
	/// </summary>
	public Color VerdeAguaClaro;
	public Color VerdeAguaOscuro;
	public Color VerdeAguaMuyClaro;
	public Color Negro;
	public Color NegroAlpha;
	public Color GrisOscuro;
	public Color GrisClaroTickets;
	public Color GrisClaroFill;
	public Color GrisToggleOvalo;
	public Color Blanco;
	public Color BlancoAlfa;
	public Color GrisDeseleccionado;
	public Color GrisRebobinar;
	public Color RojoPrincipal;
	public Color RojoReborde;
	public Color RojoOscuroTexto;
	public Color NaranjaClaro;
	public Color AzulLetrasBluprint;
		
	[Header("Mission Colors")]
	/* MISIONES - Colores */
	public Color MisionVerdeBase;
	public Color MisionVerdeCrono;
	public Color MisionVerdeTitulo;
	public Color MisionVerdeMuyBorde;
	public Color MisionNaranjaBase;
	public Color MisionNaranjaCrono;
	public Color MisionNaranjaBorde;
	public Color MisionMarronIcono;
	public Color MisionRojoFondo;
	public Color MisionRojoBorde;
	public Color MisionRojoTitulo;
	
	[Header("Tier Colors")]
	/* Tabla de colores de niveles de campaña */
	public Color AzulT1;
	public Color VerdeT2;

	/* Rank colors */
	[Header("Rank Colors")]
	public Color Serie;
	public Color Bronce;
	public Color Plata;
	public Color Dorado;
	public Color Carbono;
	public Color SerieOff;
	public Color BronceOff;
	public Color PlataOff;
	public Color DoradoOff;
	public Color CarbonoOff;
	public Color CarbonoNoAlpha;
	public Color NegroNoAlpha;
	
	[Header("Photo Colors")]
	/* Color de foto y líneas no conseguidas */
	public Color PhotoNotCollected;
	
	/* Colores de oro y degradado al que tiran para las de foto conseguida */
	public Color PhotoCollected;
	public Color PhotoNormal;
	public Color PhotoNormalDegradate;
	public Color PhotoNormalDegradateBottom;
	
	/* Colores de oro y degradado al que tiran para las fotos de desafío diario */
	public Color PhotoDaily;
	public Color PhotoDailyDegradate;
	public Color PhotoDailyDegradateBottom;
	
	/* Colores de Bulleye - diana */
	[Header("Dianas Colors")]
	public Color BulleyeBronce;
	public Color BulleyeSilver;
	public Color BulleyeGold;
		
	/* Blue print Colors */
	[Header("BluePrints Colors")]
	public Color BluePrintCar1;
	public Color BluePrintCar2;
	public Color BluePrintCar3;
	public Color BluePrintCar4;
	public Color BluePrintCar5;
	public Color BluePrintCar6;
	public Color BluePrintCar7;
	public Color BluePrintCar8;
	public Color BluePrintCar9;
	public Color BluePrintCar10;
	public Color BluePrintCar11;
	public Color BluePrintCar12;
	
	/* Locked car colors */
	[Header("Locked Car Colors")]
	public Color blueprintAmount;
	public Color hardCurrencyAmount;
	public Color hardCurrencyIconL;
	public Color GoldBloqued;
	
	/* Locked Upgrade colors */
	[Header("Locked Upgrade")]
	public Color azulBloqued_1;
	public Color azulBloqued_2;
	public Color azulBloqued_3;
	public Color azulBloqued_4;
	public Color blackBloqued;
	
	
	[Header("Verde challenges")]
	public Color challengeVerdeClaro;
	public Color challengeVerdeMedio;
	public Color VerdePruebaJugada;
	public Color VerdeSearchReward;
	
	/* Settings colors */
	[Header("Settings Colors")]
	public Color settingDisabledDarkSpTop;
	public Color settingDisabledDarkSpBottom;
	public Color settingEnabledDarkSpTop;
	public Color settingEnabledDarkSpBottom;
		
	
	#endregion
	
	#region Metodos
	
	/// <summary>
	/// Static counterpart of GetChallengeIconFromChallengeType, usable without the instance;
	/// Pursuit and every other unmatched value yield an empty string, whereas the instance method
	/// returns "Null" for values outside its switch.
	/// </summary>
	public static string GetChallengeIconByChallengeType(ChallengeType challengeType)
	{
		string spIcon = string.Empty;
		switch(challengeType)
		{
			case(ChallengeType.Sprint):
				spIcon = GUIUtils.CHALLENGE_SPRINT_ICON;
			break;
			case(ChallengeType.Gymkhana):
				spIcon = GUIUtils.CHALLENGE_GHYMKANA_ICON;
			break;
			case(ChallengeType.Search):
				spIcon = GUIUtils.CHALLENGE_SEARCH_ICON;
			break;
			case(ChallengeType.Radar):
				spIcon = GUIUtils.CHALLENGE_RADAR_ICON;
			break;	
		}
		return spIcon;
	}
	
	/// <summary>
	/// Rebuilds the culture on each enable; the false argument makes it use the culture's default
	/// settings rather than any user overrides.
	/// </summary>
	private void OnEnable()
	{
		ci = new CultureInfo("is-IS", false);
	}
	
	/// <summary>
	/// Pursuit and any other unmatched type fall through to the sprint sprite, so the result is
	/// never null unless sprint itself is unassigned.
	/// </summary>
	public Sprite GetChallengeSprite(ChallengeType type)
	{
		switch(type)
		{
			case(ChallengeType.Gymkhana):
				return this.gymkhana;	
			case(ChallengeType.Sprint):
				return this.sprint;
			case(ChallengeType.Search):
				return this.search;
			case(ChallengeType.Radar):
				return this.radar;
		}
		
		return this.sprint;
	}
	
	/// <summary>
	/// Maps a store pack to its key string; packs outside the switch give an empty string, which
	/// signals that no mapping exists.
	/// </summary>
	public string CreditStoreToKey(CreditStore creditStore)
	{
		switch(creditStore)
		{
			case(CreditStore.MINI_PACK):
				return "mini_pack";
			case(CreditStore.SMALL_PACK):
				return "small_pack";
			case(CreditStore.MEDIUM_PACK):
				return "medium_pack";
			case(CreditStore.BIG_PACK):
				return "big_pack";
			case(CreditStore.MEGA_PACK):
				return "mega_pack";
			case(CreditStore.DEFINITIVE_PACK):
				return "definitive_pack";
			case(CreditStore.PACK_1):
				return "pack1";
			case(CreditStore.PACK_2):
				return "pack2";
			case(CreditStore.PACK_3):
				return "pack3";
			case(CreditStore.PACK_STARTER):
				return "starterpack";
		}

		return string.Empty;
	}

	/// <summary>
	/// Returns the localization key for a mission's name; unmapped types return the literal "Falta
	/// Clave" (with a space), unlike the "FaltaClave" fallback of MissionToDescriptionKey. This
	/// method, MissionToDescriptionKey and GetIconKeyFromMission cover the same eighteen mission
	/// types, so a new MissionType needs a case in all three.
	/// </summary>
	public static string MissionToKey(MissionType type)
	{		
		switch(type)
		{
			case (MissionType.DRIVEN_DISTANCE):
				return "mission_name_driven_distance";
			case (MissionType.DRIFT_DISTANCE):
				return "mission_name_drift_distance";
			case (MissionType.JUMP_TIME):
				return "mission_name_jump_time";
			case (MissionType.JUMP_TIME_AT_ONCE):
				return "mission_name_jump_time_at_once";
			case(MissionType.PHOTO_COUNTER):
				return "mission_name_photo_counter";
			case(MissionType.CUSTOMIZE_CAR):
				return "mission_name_customize_car";
			// The key suffix is destroy, not the enum name; the description key below follows the
			// same pattern.
			case(MissionType.DESTROY_BREAKABLES):
				return "mission_name_destroy";
			case(MissionType.JUMP_COUNT):
				return "mission_name_jump_count";
			case(MissionType.SPEED_LIMIT_TIME):
				return "mission_name_speed_limit_time";
			case(MissionType.SCRATCH_COUNT):
				return "mission_name_scratch_count";
			case(MissionType.JUMP_TRUCK):
				return "mission_name_jump_truck";
			case(MissionType.JUMP_DOUGHNUT):
				return "mission_name_jump_doughnut";
			case(MissionType.JUMP_TUBE_PLATFORM):
				return "mission_name_jump_tube_platform";
			case(MissionType.COMPLETE_CHALLENGE_COUNT):
				return "mission_name_complete_challenge_count";
			case(MissionType.BULLEYE_COUNT):
				return "mission_name_bulleye_count";
			case(MissionType.BULLEYE_REWARD_COUNT):
				return "mission_name_bulleye_reward_count";
			case(MissionType.BURNOUT_TIME_AT_ONCE):
				return "mission_name_burnout_time_at_once";
			case(MissionType.REPAIR_CAR):
				return "mission_name_repair_car";
		}
		
		return "Falta Clave";
	}
	
	
	/// <summary>
	/// Returns the localization key for a mission's description, with the same eighteen cases as
	/// MissionToKey.
	/// </summary>
	public static string MissionToDescriptionKey(MissionType type)
	{
		switch(type)
		{
			case (MissionType.DRIVEN_DISTANCE):
				return "mission_info_driven_distance";
			case (MissionType.DRIFT_DISTANCE):
				return "mission_info_drift_distance";
			case (MissionType.JUMP_TIME):
				return "mission_info_jump_time";
			case (MissionType.JUMP_TIME_AT_ONCE):
				return "mission_info_jump_time_at_once";
			case (MissionType.JUMP_COUNT):
				return "mission_info_jump_count";
			case(MissionType.PHOTO_COUNTER):
				return "mission_info_photo_counter";
			case(MissionType.CUSTOMIZE_CAR):
				return "mission_info_customize_car";
			case(MissionType.DESTROY_BREAKABLES):
				return "mission_info_destroy";
			case(MissionType.SPEED_LIMIT_TIME):
				return "mission_info_speed_limit_time";
			case(MissionType.SCRATCH_COUNT):
				return "mission_info_scratch_count";
			case(MissionType.JUMP_TRUCK):
				return "mission_info_jump_truck";
			case(MissionType.JUMP_DOUGHNUT):
				return "mission_info_jump_doughnut";
			case(MissionType.JUMP_TUBE_PLATFORM):
				return "mission_info_jump_tube_platform";	
			case(MissionType.COMPLETE_CHALLENGE_COUNT):
				return "mission_info_complete_challenge_count";
			case(MissionType.BULLEYE_COUNT):
				return "mission_info_bulleye_count";
			case(MissionType.BULLEYE_REWARD_COUNT):
				return "mission_info_bulleye_reward_count";
			case(MissionType.BURNOUT_TIME_AT_ONCE):
				return "mission_info_burnout_time_at_once";
			case(MissionType.REPAIR_CAR):
				return "mission_info_repair_car";
		}
		
		return "FaltaClave";
	}

	

	/// <summary>
	/// Returns already-localized text rather than a key; types outside the switch return the
	/// untranslated string "missing".
	/// </summary>
	public string GetBreakableStringFromBreakableMission(MissionBreakableType type)
	{
		switch(type)
		{
			case(MissionBreakableType.ADSIGN):
				return Localization.Get("breakable_adsing");
			case(MissionBreakableType.FENCE):
				return Localization.Get("breakable_fence");
			case(MissionBreakableType.NEWS):
				return Localization.Get("breakable_news");
			case(MissionBreakableType.STREETLAMP):
				return Localization.Get("breakable_lampost");
			case(MissionBreakableType.BUS_STOP):
				return Localization.Get("breakable_bus_stop");
		}

		return "missing";
	}
	
	/// <summary>
	/// Pursuit maps to an empty key, while values outside the switch get the string "Null", so
	/// callers can tell the two cases apart.
	/// </summary>
	public string GetChallengeKeyFromChallengeType(ChallengeType type)
	{
		switch(type)
		{
			case(ChallengeType.Gymkhana):
				return "events_gymkhana";
			case(ChallengeType.Pursuit):
				return string.Empty;
			case(ChallengeType.Radar):
				return "events_speed_camera";
			case(ChallengeType.Search):
				return "events_quest";
			case(ChallengeType.Sprint):
				return "events_sprint";
		}
		
		return "Null";
	}
	
	/// <summary>
	/// Instance version of the icon lookup: Pursuit gets an empty string, and values outside the
	/// switch get "Null".
	/// </summary>
	public string GetChallengeIconFromChallengeType(ChallengeType type)
	{
		switch(type)
		{
			case(ChallengeType.Gymkhana):
				return CHALLENGE_GHYMKANA_ICON;
			case(ChallengeType.Pursuit):
				return string.Empty;
			case(ChallengeType.Radar):
				return CHALLENGE_RADAR_ICON;
			case(ChallengeType.Search):
				return CHALLENGE_SEARCH_ICON;
			case(ChallengeType.Sprint):
				return CHALLENGE_SPRINT_ICON;
		}
		
		return "Null";
	}
	
	/// <summary>
	/// Returns localized text, not a key, for the three paintable parts; other CarPart values
	/// return an empty string.
	/// </summary>
	public string GetCarPaintPartKeyFromCarPart(CarPart carPart)
	{
		switch(carPart)
		{
			case(CarPart.Body):
				return Localization.Get("workshop_body");
			case(CarPart.WheelCover):
				return Localization.Get("workshop_rims");
			case(CarPart.WindScreen):
				return Localization.Get("workshop_windows");			
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Maps blueprint currencies 1 to 14 to sprite names with the matching number suffix, e.g.
	/// BLUE_PRINT_7 gives CarIconAlpha_7; any other currency type gives an empty string.
	/// </summary>
	public string GetBluePrintFromCurrencyType(CurrencyType type)
	{
		switch(type)
		{
			case(CurrencyType.BLUE_PRINT_1):
				return "CarIconAlpha_1";
			case(CurrencyType.BLUE_PRINT_2):
				return "CarIconAlpha_2";
			case(CurrencyType.BLUE_PRINT_3):
				return "CarIconAlpha_3";
			case(CurrencyType.BLUE_PRINT_4):
				return "CarIconAlpha_4";
			case(CurrencyType.BLUE_PRINT_5):
				return "CarIconAlpha_5";
			case(CurrencyType.BLUE_PRINT_6):
				return "CarIconAlpha_6";
			case(CurrencyType.BLUE_PRINT_7):
				return "CarIconAlpha_7";
			case(CurrencyType.BLUE_PRINT_8):
				return "CarIconAlpha_8";
			case(CurrencyType.BLUE_PRINT_9):
				return "CarIconAlpha_9";
			case(CurrencyType.BLUE_PRINT_10):
				return "CarIconAlpha_10";
			case(CurrencyType.BLUE_PRINT_11):
				return "CarIconAlpha_11";
			case(CurrencyType.BLUE_PRINT_12):
				return "CarIconAlpha_12";
			case(CurrencyType.BLUE_PRINT_13):
				return "CarIconAlpha_13";
			case(CurrencyType.BLUE_PRINT_14):
				return "CarIconAlpha_14";
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Pair returned by GetCurrencyIconAndColor: an icon string and the color to tint it with.
	/// </summary>
	public struct IconAndColor
	{
		public string icon;
		public Color color;
	}
	
	/// <summary>
	/// Both ticket prize types share one icon and color; any other prize type returns the default
	/// struct, whose icon is null and whose color has all components zero.
	/// </summary>
	public IconAndColor GetCurrencyIconAndColor(RoulettePrizeType type)
	{
		IconAndColor iconAndColor = new IconAndColor();
		 
		switch(type)
		{
		case RoulettePrizeType.BLUE_PRINT:
			iconAndColor.color = this.AzulT1;
			iconAndColor.icon = "#";
			break;
		case RoulettePrizeType.HARD_CURRENCY:
			iconAndColor.color = this.hardCurrencyIconL;
			iconAndColor.icon = "G";
			break;
		case RoulettePrizeType.TICKETS_X:
		case RoulettePrizeType.TICKETS_REFILL:
			iconAndColor.color = this.PhotoNotCollected;
			iconAndColor.icon = "I";
			break;
		}
		
		return iconAndColor;
	}
	
	/// <summary>
	/// Runs the coroutine on this singleton rather than on the label's object, so its lifetime is
	/// tied to this component. The duration default here is 1 second, which overrides CountTo's own
	/// default of 2 on this path.
	/// </summary>
	public void ChangeCurrencyEffect(UILabel lblCurrency,int current,int amountToGive,string endFormat="",string firstFormat="",float duration = 1.0f)
	{
		StartCoroutine(CountTo(lblCurrency,current,amountToGive,endFormat,firstFormat,duration));
	}
	  
	/// <summary>
	/// Interpolates from current to current + amountToGive by elapsed unscaled time, truncating
	/// each frame's value to int and wrapping it as firstFormat + number + endFormat. Example:
	/// current 1000, amountToGive 500, duration 1, at 0.5 s the label shows 1.250. A negative
	/// amountToGive counts down.
	/// </summary>
	private IEnumerator CountTo(UILabel lblCurrency,int current, int amountToGive,string endFormat="",string firstFormat="",float duration = 2.0f)
	{
		int counter = current;
        int proxValue = current + amountToGive;

        float elapsedTime = 0;
        // With duration 0 or less the loop never runs and only the final value is written;
        // otherwise the first frame shows current, since blend starts at 0.
        while (elapsedTime < duration)
        {
            float blend = elapsedTime / duration;
			lblCurrency.text = firstFormat + "" + ((int)Mathf.Lerp(counter, proxValue, blend)).ToString("N0", this.ci) + "" + endFormat;
            // Unscaled delta keeps the effect advancing while Time.timeScale is 0.
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }
        // The loop exits before blend reaches 1 and truncation can leave the shown value short, so
        // the exact target is written last, e.g. 1.500.
        lblCurrency.text =  firstFormat + "" + proxValue.ToString("N0",this.ci) + "" + endFormat;

	}
	
	/// <summary>
	/// Uses the same timing scheme as CountTo, applied to fillAmount; the target is relative, e.g.
	/// current 0.25 with amountToGive 0.5 ends at 0.75.
	/// </summary>
	public void ChangeFillEffect(UISprite spFillBar,float current,float amountToGive,float duration = 2.0f)
	{
		StartCoroutine(ChangeFillEffectCoroutine(spFillBar,current,amountToGive,duration));
	}
	
	private IEnumerator ChangeFillEffectCoroutine(UISprite spFillBar,float current,float amountToGive,float duration)
	{
		float startFillValue = current;
		float newFillValue = current+amountToGive;
		
		float elapsedTime = 0;
        while (elapsedTime < duration)
        {
            float blend = elapsedTime / duration;
			spFillBar.fillAmount =  Mathf.Lerp(startFillValue, newFillValue, blend);
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }
        // Snaps to the exact target, since the last loop frame still has blend below 1.
        spFillBar.fillAmount = newFillValue;
	}
	
	/// <summary>
	/// Icon string for each of the eighteen mission types also handled by MissionToKey; unmatched
	/// types give an empty string.
	/// </summary>
	public string GetIconKeyFromMission(MissionType mission)
	{
		switch (mission)
		{
			case MissionType.BULLEYE_COUNT:
				return "v";
			case MissionType.BULLEYE_REWARD_COUNT:
				return "&";
			case MissionType.BURNOUT_TIME_AT_ONCE:
				return "(";
			case MissionType.DRIFT_DISTANCE:
				return "y";
			case MissionType.COMPLETE_CHALLENGE_COUNT:
				return "?";
			case MissionType.CUSTOMIZE_CAR:
				return "=";
			case MissionType.DESTROY_BREAKABLES:
				return "s";
			case MissionType.DRIVEN_DISTANCE:
				return "u";
			case MissionType.JUMP_COUNT:
				return "+";
			case MissionType.JUMP_DOUGHNUT:
				return "r";
			case MissionType.JUMP_TIME:
				return "$";
			case MissionType.JUMP_TIME_AT_ONCE:
				return "#";
			case MissionType.JUMP_TRUCK:
				return "t";
			case MissionType.JUMP_TUBE_PLATFORM:
				return "q";
			case MissionType.PHOTO_COUNTER:
				return "!";
			case MissionType.SCRATCH_COUNT:
				return "w";
			case MissionType.SPEED_LIMIT_TIME:
				return "z";
			case MissionType.REPAIR_CAR:
				return ";";
		}
		return string.Empty;
	}

	/// <summary>
	/// Sprite names for a hard-currency pack: the icon sprite and the frame sprite.
	/// </summary>
	public struct HardGUIStrings
	{
		public string spIconName;
		public string spFrameName;
	}

	/// <summary>
	/// Groups pack IDs (HardID, not an amount) into tiers: 101-106 small, 107-108 medium, 109-110
	/// big, 111-115 mega, 116 definitive. Any other ID, including values below 101, also falls to
	/// the definitive icon and frame.
	/// </summary>
	public HardGUIStrings GetGoldIconFromGoldAmount(int HardID)
	{
		HardGUIStrings HardDataPackage = new HardGUIStrings();

		switch(HardID)
		{
		case 101:
		case 102:
		case 103:
		case 104:
		case 105:
		case 106:
			HardDataPackage.spIconName = "small_pack";
			HardDataPackage.spFrameName = "SpLightPack2";
			break;
		case 107:
		case 108:
			HardDataPackage.spIconName = "medium_pack";
			HardDataPackage.spFrameName = "SpLightPack3";
			break;
		case 109:
		case 110:
			HardDataPackage.spIconName = "big_pack";
			HardDataPackage.spFrameName = "SpLightPack4";
			break;
		case 111:
		case 112:
		case 113:
		case 114:
		case 115:
			HardDataPackage.spIconName = "mega_pack";
			HardDataPackage.spFrameName = "SpLightPack5";
			break;
		case 116:
			HardDataPackage.spIconName = "definitive_pack";
			HardDataPackage.spFrameName = "SpLightPack6";
			break;
		default:
			HardDataPackage.spIconName = "definitive_pack";
			HardDataPackage.spFrameName = "SpLightPack6";
			break;
		}
		return HardDataPackage;
	}


	#endregion
}
