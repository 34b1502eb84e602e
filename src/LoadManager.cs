/*
 * Drives a full-screen black fade on a sprite as a per-frame state machine. StartFadeIn or
 * StartFadeOut picks a setup mode; on the next Update that mode builds a Fade and switches to the
 * running mode, which polls Fade.Update until the time is up and then notifies the SceneManager. A
 * fade in also hides the sprite and returns to idle.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour
{
    public UISprite background;
    public SceneManager scene;
    public const float FADE_TIME = 0.5f;

    public Fade fade;

    /// <summary>
    /// Starts in FadeIn; while fade is null the guard keeps this mode doing nothing until a Start
    /// call.
    /// </summary>
    public Mode mode = Mode.FadeIn;

    void Update()
    {
        switch (mode)
        {
            case Mode.None: None(); break;
            case Mode.FadeInSet: FadeInSet(); break;
            case Mode.FadeIn: FadeIn(); break;
            case Mode.FinishFadeIn: FinishFadeIn(); break;
            case Mode.FadeOutSet: FadeOutSet(); break;
            case Mode.FadeOut: FadeOut(); break;
            case Mode.FinishFadeOut: FinishFadeOut(); break;
        }
    }

    void None()
    {

    }

    void FadeInSet()
    {
        background.enabled = true;
        fade = new Fade(background, FADE_TIME, new Color(0, 0, 0, 1), new Color(0, 0, 0, 0));
        mode = Mode.FadeIn;
    }

    void FadeIn()
    {
        if (fade != null && fade.Update()){
            mode = Mode.FinishFadeIn;
        }
    }

    void FinishFadeIn()
    {
        // The sprite is disabled so the fully transparent overlay stops drawing.
        background.enabled = false;
        scene.FinishFadeIn();
        mode = Mode.None;
    }

    void FadeOutSet()
    {
        background.enabled = true;
        fade = new Fade(background, FADE_TIME, new Color(0, 0, 0, 0), new Color(0, 0, 0, 1));
        mode = Mode.FadeOut;
    }

    void FadeOut()
    {
        if (fade != null && fade.Update()){
            mode = Mode.FinishFadeOut;
        }
    }

    void FinishFadeOut()
    {
        scene.FinishFadeOut();
    }

    public void StartFadeOut()
    {
        mode = Mode.FadeOutSet;
    }

    public void StartFadeIn()
    {
        mode = Mode.FadeInSet;
    }

    public enum Mode
    {
        None,
        FadeInSet,
        FadeIn,
        FinishFadeIn,
        FadeOutSet,
        FadeOut,
        FinishFadeOut
    }

    public class Fade
    {
        public UISprite sprite;
        public float time;
        public Color startColor;
        public Color endColor;
        public float startTime;
        public float progressTime;

        public Fade(UISprite sprite, float time, Color startColor, Color endColor)
        {
            this.sprite = sprite;
            this.time = time;
            this.startColor = startColor;
            this.endColor = endColor;
            sprite.color = this.startColor;
            // Timing uses real time since startup, so the fade is not affected by Time.timeScale.
            progressTime = Time.realtimeSinceStartup;
        }

        public bool Update()
        {
            // Color.Lerp clamps its factor to 0..1; with time 0.5, after 0.25 s the factor is 0.5,
            // so a fade out is at alpha 0.5.
            sprite.color = Color.Lerp(startColor, endColor, (Time.realtimeSinceStartup - progressTime) / time);
            // Reports done once the elapsed time reaches time, by which point the color set above
            // equals the end color.
            if (time <= Time.realtimeSinceStartup - progressTime) { return true; }
            return false;
        }
    }
}
