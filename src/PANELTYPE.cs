/// <summary>
/// 界面类型：弹框、无特效弹框、整屏场景（替换已打开的场景）
/// </summary>
public enum PANELTYPE {
	PanelBox,
	PanelBoxNoEffect,
	PanelScene
}
