/*
 * Fills a character attribute panel from one ActionResult and registers a sound-text element for
 * each value it shows. Init makes the close button destroy the panel. SetInfo clears the panel's
 * Screen_PartI elements, then reads each keyed value and writes it into a named Text under Bg. It
 * then calls CreateMainMenuElement with a Chinese label, an English label and that Text's
 * transform. The school icon is set from a LoadAsset callback, so it can appear after the texts.
 * PlayFinishSound plays the Detail UI sound.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Overrides the GameBase hooks Init and PlayFinishSound. Every child lookup uses a path under Bg,
/// so the prefab must keep those names. Unity's Find returns null for a missing path, and the
/// GetComponent call that follows would then throw.
/// </summary>
public class PlayerAttrLayer : GameBase
{
	public override void PlayFinishSound()
	{
		AudioManager.PlayAudio("Sound/UI/Detail", false, null, 0, null, null, false);
	}

	public override void Init()
	{
		// Closing destroys the whole panel object rather than hiding it, so the panel has to be
		// built again to be shown again.
		base.transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}

	public void SetInfo(ActionResult actionResult)
	{
		// Every element created below goes into Screen_PartI. Clearing that area first keeps a
		// repeated SetInfo call from adding a second set next to the first.
		DelAllElement(ScreenArea.Screen_PartI);
		// Each cast below sets the type the value must have under its key: byte for ModelId and
		// Lv, uint for ID, Hp and Mp, int for Power, and ushort for the rest.
		string str = (string)actionResult["Name"];
		base.transform.Find("Bg/NameBg/Name").GetComponent<Text>().text = str;
		string arg = "角色名称：" + str;
		// The element gets both label languages and the transform of the Text it describes, which
		// ties the spoken or shown label to that widget.
		CreateMainMenuElement(arg, "Name: " + str, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/NameBg/Name"), GesturesElementControl.GEC_NONE, null, null);
		// The one ModelId drives both the school icon and the school name, so the two always come
		// from the same id.
		byte num = (byte)actionResult["ModelId"];
		// The sprite is looked up in the Icon/JySchool bundle by the text of GetSchool's result.
		// It is assigned inside the callback, so the Image keeps its old sprite until the load
		// calls back.
		GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySchool", EstablishData.GetInstance.GetSchool(num).ToString(), delegate(UnityEngine.Object obj)
		{
			base.transform.Find("Bg/NameBg/School").GetComponent<Image>().sprite = (Sprite)obj;
		});
		// The school name is fetched twice, once here and once in the English label on the next
		// line.
		string arg2 = "门派：" + EstablishData.GetInstance.GetSchoolNameByModelId(num);
		CreateMainMenuElement(arg2, "Faction: " + EstablishData.GetInstance.GetSchoolNameByModelId(num), GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/NameBg/School"), GesturesElementControl.GEC_NONE, null, null);
		uint num2 = (uint)actionResult["ID"];
		base.transform.Find("Bg/ID").GetComponent<Text>().text = num2.ToString();
		string arg3 = "角色ID：" + num2;
		CreateMainMenuElement(arg3, "ID: " + num2, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/ID"), GesturesElementControl.GEC_NONE, null, null);
		byte num3 = (byte)actionResult["Lv"];
		base.transform.Find("Bg/Lv").GetComponent<Text>().text = num3.ToString();
		string arg4 = "等级：" + num3;
		CreateMainMenuElement(arg4, "Level: " + num3, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Lv"), GesturesElementControl.GEC_NONE, null, null);
		// The texts for Hp, Mp and the values below are written now. Their sound-text elements are
		// created only after Power's, so the creation order is name, school, ID, level, power,
		// then HP onward.
		uint num4 = (uint)actionResult["Hp"];
		base.transform.Find("Bg/Hp").GetComponent<Text>().text = num4.ToString();
		uint num5 = (uint)actionResult["Mp"];
		base.transform.Find("Bg/Mp").GetComponent<Text>().text = num5.ToString();
		ushort num6 = (ushort)actionResult["Mana"];
		base.transform.Find("Bg/Mana").GetComponent<Text>().text = num6.ToString();
		ushort num7 = (ushort)actionResult["Speed"];
		base.transform.Find("Bg/Speed").GetComponent<Text>().text = num7.ToString();
		ushort num8 = (ushort)actionResult["Atk"];
		base.transform.Find("Bg/Atk").GetComponent<Text>().text = num8.ToString();
		ushort num9 = (ushort)actionResult["Def"];
		base.transform.Find("Bg/Def").GetComponent<Text>().text = num9.ToString();
		ushort num10 = (ushort)actionResult["JinQiang"];
		base.transform.Find("Bg/JinQiang").GetComponent<Text>().text = num10.ToString();
		ushort num11 = (ushort)actionResult["JinKang"];
		base.transform.Find("Bg/JinKang").GetComponent<Text>().text = num11.ToString();
		ushort num12 = (ushort)actionResult["MuQiang"];
		base.transform.Find("Bg/MuQiang").GetComponent<Text>().text = num12.ToString();
		ushort num13 = (ushort)actionResult["MuKang"];
		base.transform.Find("Bg/MuKang").GetComponent<Text>().text = num13.ToString();
		ushort num14 = (ushort)actionResult["ShuiQiang"];
		base.transform.Find("Bg/ShuiQiang").GetComponent<Text>().text = num14.ToString();
		ushort num15 = (ushort)actionResult["ShuiKang"];
		base.transform.Find("Bg/ShuiKang").GetComponent<Text>().text = num15.ToString();
		ushort num16 = (ushort)actionResult["HuoQiang"];
		base.transform.Find("Bg/HuoQiang").GetComponent<Text>().text = num16.ToString();
		ushort num17 = (ushort)actionResult["HuoKang"];
		base.transform.Find("Bg/HuoKang").GetComponent<Text>().text = num17.ToString();
		ushort num18 = (ushort)actionResult["TuQiang"];
		base.transform.Find("Bg/TuQiang").GetComponent<Text>().text = num18.ToString();
		ushort num19 = (ushort)actionResult["TuKang"];
		base.transform.Find("Bg/TuKang").GetComponent<Text>().text = num19.ToString();
		// Hit, dodge, crit and tenacity are stored in tenths of a percent and cut down by integer
		// division. For example, 125 gives "12%" and 9 gives "0%", so the tenths digit is dropped.
		ushort num20 = (ushort)actionResult["MingZhong"];
		base.transform.Find("Bg/MingZhong").GetComponent<Text>().text = (num20 / 10).ToString() + "%";
		ushort num21 = (ushort)actionResult["ShanBi"];
		base.transform.Find("Bg/ShanBi").GetComponent<Text>().text = (num21 / 10).ToString() + "%";
		ushort num22 = (ushort)actionResult["BaoJi"];
		base.transform.Find("Bg/BaoJi").GetComponent<Text>().text = (num22 / 10).ToString() + "%";
		ushort num23 = (ushort)actionResult["RenXing"];
		base.transform.Find("Bg/RenXing").GetComponent<Text>().text = (num23 / 10).ToString() + "%";
		// Seal values are scaled by 0.1f instead and keep one decimal. For example, 125 gives
		// "12.5%" and 120 gives "12%". float.ToString follows the current culture, so the decimal
		// mark can differ between machines.
		ushort num24 = (ushort)actionResult["FengQiang"];
		base.transform.Find("Bg/FengQiang").GetComponent<Text>().text = ((float)num24 * 0.1f).ToString() + "%";
		ushort num25 = (ushort)actionResult["FengKang"];
		base.transform.Find("Bg/FengKang").GetComponent<Text>().text = ((float)num25 * 0.1f).ToString() + "%";
		// Qipo is shown as the raw number with no scaling.
		ushort num26 = (ushort)actionResult["Qipo"];
		base.transform.Find("Bg/Qipo").GetComponent<Text>().text = num26.ToString();
		// Power is the only value read as int.
		int num27 = (int)actionResult["Power"];
		base.transform.Find("Bg/Power").GetComponent<Text>().text = num27.ToString();
		// Power's element is created before the HP through Qipo elements, even though its text is
		// written after theirs.
		string arg5 = "战斗力：" + num27;
		CreateMainMenuElement(arg5, "Power: " + num27, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Power"), GesturesElementControl.GEC_NONE, null, null);
		// The variables arg through arg5 are reused in rotation. Each is passed on at once, so
		// only its current value matters.
		arg = "血气：" + num4;
		CreateMainMenuElement(arg, "HP: " + num4, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Hp"), GesturesElementControl.GEC_NONE, null, null);
		arg2 = "真气：" + num5;
		CreateMainMenuElement(arg2, "MP: " + num5, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Mp"), GesturesElementControl.GEC_NONE, null, null);
		arg3 = "灵力：" + num6;
		CreateMainMenuElement(arg3, "Mana: " + num6, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Mana"), GesturesElementControl.GEC_NONE, null, null);
		arg4 = "速度：" + num7;
		CreateMainMenuElement(arg4, "Speed: " + num7, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Speed"), GesturesElementControl.GEC_NONE, null, null);
		arg5 = "攻击：" + num8;
		CreateMainMenuElement(arg5, "Attack: " + num8, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Atk"), GesturesElementControl.GEC_NONE, null, null);
		arg = "防御：" + num9;
		CreateMainMenuElement(arg, "Defense: " + num9, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Def"), GesturesElementControl.GEC_NONE, null, null);
		arg2 = "金强：" + num10;
		CreateMainMenuElement(arg2, "Metal Enh: " + num10, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/JinQiang"), GesturesElementControl.GEC_NONE, null, null);
		arg3 = "金抗：" + num11;
		CreateMainMenuElement(arg3, "Metal Res: " + num11, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/JinKang"), GesturesElementControl.GEC_NONE, null, null);
		arg4 = "木强：" + num12;
		CreateMainMenuElement(arg4, "Wood Enh: " + num12, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/MuQiang"), GesturesElementControl.GEC_NONE, null, null);
		arg5 = "木抗：" + num13;
		CreateMainMenuElement(arg5, "Wood Res: " + num13, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/MuKang"), GesturesElementControl.GEC_NONE, null, null);
		arg = "水强：" + num14;
		CreateMainMenuElement(arg, "Water Enh: " + num14, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/ShuiQiang"), GesturesElementControl.GEC_NONE, null, null);
		arg2 = "水抗：" + num15;
		CreateMainMenuElement(arg2, "Water Res: " + num15, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/ShuiKang"), GesturesElementControl.GEC_NONE, null, null);
		arg3 = "火强：" + num16;
		CreateMainMenuElement(arg3, "Fire Enh: " + num16, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/HuoQiang"), GesturesElementControl.GEC_NONE, null, null);
		arg4 = "火抗：" + num17;
		CreateMainMenuElement(arg4, "Fire Res: " + num17, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/HuoKang"), GesturesElementControl.GEC_NONE, null, null);
		arg5 = "土强：" + num18;
		CreateMainMenuElement(arg5, "Earth Enh: " + num18, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/TuQiang"), GesturesElementControl.GEC_NONE, null, null);
		arg = "土抗：" + num19;
		CreateMainMenuElement(arg, "Earth Res: " + num19, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/TuKang"), GesturesElementControl.GEC_NONE, null, null);
		// The same integer division is repeated here so the spoken label matches the text written
		// above. For example, a stored 333 shows as "33%" in both.
		arg2 = "命中：" + (num20 / 10).ToString() + "%";
		CreateMainMenuElement(arg2, "Hit: " + (num20 / 10).ToString() + "%", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/MingZhong"), GesturesElementControl.GEC_NONE, null, null);
		arg3 = "闪避：" + (num21 / 10).ToString() + "%";
		CreateMainMenuElement(arg3, "Dodge: " + (num21 / 10).ToString() + "%", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/ShanBi"), GesturesElementControl.GEC_NONE, null, null);
		arg4 = "暴击：" + (num22 / 10).ToString() + "%";
		CreateMainMenuElement(arg4, "Crit: " + (num22 / 10).ToString() + "%", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/BaoJi"), GesturesElementControl.GEC_NONE, null, null);
		arg5 = "韧性：" + (num23 / 10).ToString() + "%";
		CreateMainMenuElement(arg5, "Tenacity: " + (num23 / 10).ToString() + "%", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/RenXing"), GesturesElementControl.GEC_NONE, null, null);
		// The float expression is repeated exactly, so the label and the Text show the same
		// digits, such as "12.5%" for 125.
		arg = "封印强化：" + ((float)num24 * 0.1f).ToString() + "%";
		CreateMainMenuElement(arg, "Seal Enh: " + ((float)num24 * 0.1f).ToString() + "%", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/FengQiang"), GesturesElementControl.GEC_NONE, null, null);
		arg2 = "封印抵抗：" + ((float)num25 * 0.1f).ToString() + "%";
		CreateMainMenuElement(arg2, "Seal Res: " + ((float)num25 * 0.1f).ToString() + "%", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/FengKang"), GesturesElementControl.GEC_NONE, null, null);
		arg3 = "气魄：" + num26;
		// Qipo is the last element created, so it comes after the two seal values in the element
		// order.
		CreateMainMenuElement(arg3, "Boldness: " + num26, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Qipo"), GesturesElementControl.GEC_NONE, null, null);
	}
}
