/*
 * Holds inspector settings for a tab bar: tab size and spacing, focus spacing, colours and
 * sprites. Its flags choose between skin colours and custom colours and sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.UI;

[System.Serializable]
public class UITabsConfig {
	[Header("单个tab大小")]
	public Vector2 size;
	[Header("tab之间的间隔")]
	public Vector2 margin;
	[Header("设置focus tab的特殊间隔")]
	public Vector2 focus_margin;

	public Color defaultColor;
	public Color focusColor;
	[Header("状态是否更换背景sprite")]
	public bool isFocusChangeSprite;
	public Sprite defaultSprite; 
	public Sprite focusSprite; 
	[Header("状态颜色直接使用gc skin")]
	public bool isAppleSkin = true;
	[Header("状态颜色自定义")]
	public bool isFocusChangeColor = true;
}
