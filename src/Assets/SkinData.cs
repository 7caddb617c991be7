/*
 * Names one skin's block and grid sprites and loads them from Resources under Skin Shape/, picking
 * the day variant when day mode is set. Sprite lookups read the shared GameData on each call, so
 * they follow the current theme.
 */
using UnityEngine;

public class SkinData {
	private string folderName = "Skin Shape/";

	public string bgrName;
	public string bgrDayName;

	public string blockName;
	public string blockDayName;

	private Sprite bgrSprite;
	private Sprite blockSprite;

	public bool isHaveBgrColor;

	/// <summary>
	/// Derives the other names from the block name, so Wood gives WoodD, WoodGrid and WoodGridD.
	/// </summary>
	public SkinData(string blockNameVal, bool haveBgrColor) {
		blockName = blockNameVal;
		blockDayName = blockNameVal + "D";
		bgrName = blockNameVal + "Grid";
		bgrDayName = blockNameVal + "GridD";
		isHaveBgrColor = haveBgrColor;
	}
	public SkinData(string blockNameVal) {
		blockName = blockNameVal;
		blockDayName = blockNameVal + "D";
		bgrName = blockNameVal + "Grid";
		bgrDayName = blockNameVal + "GridD";
	}

	public SkinData(string blockNameVal, string blockDayNameVal, string bgrNameVal, string bgrDayNameVal) {
		blockName = blockNameVal;
		blockDayName = blockDayNameVal;
		bgrName = bgrNameVal;
		bgrDayName = bgrDayNameVal;
	}

	private string GetPathFromResourceName(string name) {
		return folderName + name;
	}

	public void UpdateSprites() {
		if (!bgrSprite) {
			bgrSprite = GetBlockSprite ();
		}
		if (!blockSprite) {
			blockSprite = GetBlockSprite ();
		}
	}

	/// <summary>
	/// In day mode, a missing day sprite falls back to the night one.
	/// </summary>
	public Sprite GetBlockSprite() {
		Sprite sprite = null;
		if (GameData.getSharedGamedata().isDayMode) {
			sprite = Resources.Load<Sprite> (GetPathFromResourceName (blockDayName));
			if (!sprite) {
				sprite = Resources.Load<Sprite> (GetPathFromResourceName (blockName));
			}
		} else {
			sprite = Resources.Load<Sprite> (GetPathFromResourceName (blockName));
		}
		return sprite;
	}

	public Sprite GetBgrSprite() {
		Sprite sprite = null;
		if (GameData.getSharedGamedata().isDayMode) {
			sprite = Resources.Load<Sprite> (GetPathFromResourceName (bgrDayName));
			if (!sprite) {
				sprite = Resources.Load<Sprite> (GetPathFromResourceName (bgrName));
			}
		} else {
			sprite = Resources.Load<Sprite> (GetPathFromResourceName (bgrName));
		}
		// When no grid sprite is found in either variant, the block sprite is used for the
		// background.
		if (!sprite) {
			return GetBlockSprite ();
		}
		return sprite;
	}

	/// <summary>
	/// Skins without a background colour return white, and the others return a fixed grey that is
	/// lighter by day.
	/// </summary>
	public Color GetBgrColor() {
		if (isHaveBgrColor) {
			if (GameData.getSharedGamedata ().isDayMode) {
				return Utilities.hexToColor ("#DADADA");
			}
			return Utilities.hexToColor ("#444444");
		}
		return Color.white;
	}
}
