using UnityEngine;

// This script is responsible for showing all animation(s) of the model
	public class ScriptTestAnimation : MonoBehaviour 
{
    /// <summary>
    /// Needs a legacy Animation component that holds every clip in anim, since CrossFade looks
    /// clips up by name.
    /// </summary>
    public GameObject baseModel;
    /// <summary>
    /// Must hold at least ten clips in button order: Idle, Idle2, Idle3, Walk, Run, AttackI,
    /// AttackII, Roar, TakeAttack, Dead. Button n plays anim[n-1].
    /// </summary>
    public AnimationClip[] anim;
    /// <summary>
    /// Fractions of the screen, not pixels. Element 0 is the size shared by all buttons and
    /// elements 1 to 10 are the button positions, so at least eleven are needed. For example (0.1,
    /// 0.05) as element 0 on a 1920x1080 screen gives 192x54 pixel buttons.
    /// </summary>
    public Vector2[] pixelOffset;

    // Use this for initialization
    void Start() 
    {
    }

    /// <summary>
    /// Called several times per frame; GUI.Button returns true only for the click event, so each
    /// press starts one crossfade.
    /// </summary>
    void OnGUI()
    {
        //If the idle animation button is pressed
        if (GUI.Button(new Rect(pixelOffset[1].x * Screen.width, pixelOffset[1].y * Screen.height, pixelOffset[0].x * Screen.width, pixelOffset[0].y * Screen.height),"Idle"))
        {
            //Crossfade the idle animation
            baseModel.animation.CrossFade(anim[0].name);
        }

        //If the idle2 animation button is pressed
        if (GUI.Button(new Rect(pixelOffset[2].x * Screen.width, pixelOffset[2].y * Screen.height, pixelOffset[0].x * Screen.width, pixelOffset[0].y * Screen.height),"Idle2"))
        {
            //Crossfade the idle2 animation
            baseModel.animation.CrossFade(anim[1].name);
        }

        //If the idle3 animation button is pressed
        if (GUI.Button(new Rect(pixelOffset[3].x * Screen.width, pixelOffset[3].y * Screen.height, pixelOffset[0].x * Screen.width, pixelOffset[0].y * Screen.height),"Idle3"))
        {
            //Crossfade the idle3 animation
            baseModel.animation.CrossFade(anim[2].name);
        }

        //If the walk animation button is pressed
        if (GUI.Button(new Rect(pixelOffset[4].x * Screen.width, pixelOffset[4].y * Screen.height, pixelOffset[0].x * Screen.width, pixelOffset[0].y * Screen.height),"Walk"))
        {
            //Crossfade the walk animation
            baseModel.animation.CrossFade(anim[3].name);
        }

        //If the run animation button is pressed
        if (GUI.Button(new Rect(pixelOffset[5].x * Screen.width, pixelOffset[5].y * Screen.height, pixelOffset[0].x * Screen.width, pixelOffset[0].y * Screen.height),"Run"))
        {
            //Crossfade the run animation
            baseModel.animation.CrossFade(anim[4].name);
        }

        //If the AttackI animation button is pressed
        if (GUI.Button(new Rect(pixelOffset[6].x * Screen.width, pixelOffset[6].y * Screen.height, pixelOffset[0].x * Screen.width, pixelOffset[0].y * Screen.height),"AttackI"))
        {
            //Crossfade the AttackI animation
            baseModel.animation.CrossFade(anim[5].name);
        }

        //If the AttackII animation button is pressed
        if (GUI.Button(new Rect(pixelOffset[7].x * Screen.width, pixelOffset[7].y * Screen.height, pixelOffset[0].x * Screen.width, pixelOffset[0].y * Screen.height),"AttackII"))
        {
            //Crossfade the AttackII animation
            baseModel.animation.CrossFade(anim[6].name);
        }

        //If the Roar animation button is pressed
        if (GUI.Button(new Rect(pixelOffset[8].x * Screen.width, pixelOffset[8].y * Screen.height, pixelOffset[0].x * Screen.width, pixelOffset[0].y * Screen.height),"Roar"))
        {
            //Crossfade the Roar animation
            baseModel.animation.CrossFade(anim[7].name);
        }

        //If the TakeAttack animation button is pressed
        if (GUI.Button(new Rect(pixelOffset[9].x * Screen.width, pixelOffset[9].y * Screen.height, pixelOffset[0].x * Screen.width, pixelOffset[0].y * Screen.height),"TakeAttack"))
        {
            //Crossfade the TakeAttack animation
            baseModel.animation.CrossFade(anim[8].name);
        }

        //If the Dead animation button is pressed
        if (GUI.Button(new Rect(pixelOffset[10].x * Screen.width, pixelOffset[10].y * Screen.height, pixelOffset[0].x * Screen.width, pixelOffset[0].y * Screen.height),"Dead"))
        {
            //Crossfade the Dead animation
            baseModel.animation.CrossFade(anim[9].name);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
