/*
 * Animates a floating text object on start: it fades out while moving, using one of two motions
 * chosen by inspector flags, and destroys itself after five seconds.
 */
using UnityEngine;

public class TextUPtween : MonoBehaviour {

    public bool Is_Pos1 = false;
    public bool Is_Pos2 = false;

	// Use this for initialization
	void Start () {
        // If both flags are set, Is_Pos1 wins; with neither set, no tween plays and the object is
        // not scheduled for destruction.
        if(Is_Pos1)
        {
            TextUp1Pos();
        }
        else if(Is_Pos2)
        {
            TextUp2Pos();
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void TextUp1Pos()
    {
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1, "time", 0, "delay", 0, "easetype", iTween.EaseType.linear));
        // The zero-time fade snaps the object to opaque. This fade then starts at 0.5 s and lasts
        // 0.5 s, so the text is gone by about 1 s while the 1.5 s move continues.
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 0.5, "delay", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(this.gameObject, iTween.Hash("y", this.gameObject.transform.localPosition.y + 0.5f, "time", 1.5, "islocal", true, "delay", 0.01, "easetype", iTween.EaseType.easeOutSine));
        Destroy(this.gameObject, 5f);
    }
     void TextUp2Pos()
    {
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1, "time", 0, "delay", 0, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 0.5, "delay", 0.5, "easetype", iTween.EaseType.linear));
        // Unlike TextUp1Pos, this moves to a fixed local point (0.405, 0.925) rather than an
        // offset from the current position.
        iTween.MoveTo(this.gameObject, iTween.Hash("x",0.405,"y", .925,"time", 1, "islocal", true, "delay", 0.01, "easetype", iTween.EaseType.easeOutSine));
        Destroy(this.gameObject, 5f);
    }
}
