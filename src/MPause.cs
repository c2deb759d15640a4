/*
 * Runs the pause panel. Start marks the panel as shown through the static flag, wires Menu, Resume
 * and Replay, and draws the background and title on the popup sorting layer at the world origin,
 * half transparent. Resume undoes what Game.ShowPause did.
 */
using UnityEngine;

public class MPause : MonoBehaviour {

    public tk2dTextMesh label;
    public MButton menuBtn;
    public MButton resumeBtn;
    public MButton replayBtn;
    public GameObject back;
    /// <summary>
    /// True from Start until the panel is destroyed; it is static, so every instance shares it.
    /// </summary>
    public static bool shown = false;

    void Start()
    {
        shown = true;
        menuBtn.onDown = delegate(MButton a)
        {
        };
        menuBtn.onClick = delegate(MButton target)
        {
            Application.LoadLevel("Menu");
        };
        resumeBtn.onDown = delegate(MButton a)
        {
        };
        resumeBtn.onClick = delegate(MButton target)
        {
            active = false;
            GameObject.Find("PauseBtn").GetComponent<MButton>().collider2D.enabled = true;
            MApplication.instance.pause = false;
        };
        replayBtn.onDown = delegate(MButton a)
        {
        };
        replayBtn.onClick = delegate(MButton target)
        {
            Application.LoadLevel("Game");
        };
        label.text = Localization.getText("pause");
        back.renderer.sortingLayerName = "popup";
        label.renderer.sortingLayerName = back.renderer.sortingLayerName;
        // One step above the background so the title draws over it.
        label.renderer.sortingOrder = back.renderer.sortingOrder+1;
        menuBtn.renderer.sortingLayerName = "popup";
        MSprite currentBack = back.GetComponent(typeof(MSprite)) as MSprite;
        currentBack.scaleX = currentBack.scaleY = 1;
        Vector3 pause_pos = transform.position;
        pause_pos.x = 0;
        pause_pos.y = 0;
        transform.position = pause_pos;
        currentBack.alpha = 0.5f;
    }
    void OnDestroy()
    {
        shown = false;
        MApplication.instance.pause = false;
    }
}
