/*
 * Shows floating "+N" score text. TextUp reuses this object itself: it places it at a source
 * text's position, snaps it opaque, and fades it while it rises. The clone methods instead
 * instantiate template objects at a world point converted to viewport coordinates. In every method
 * a null Text_Source means nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class Text_Up : MonoBehaviour
{
    public static Text_Up myScript = null;
    public GameObject MainText;
    public GameObject MainText2;
    /// <summary>
    /// Only the most recent instance is kept; each clone call overwrites the field.
    /// </summary>
    public GameObject Clone;
    public GameObject Clone2;

    void Awake()
    {
        myScript = this;
    }

    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void TextUp(GUIText Text_Source, int Number_ToShow)
    {

        if (Text_Source != null)
        {
            // The source's local x and y are used as this object's position, with z fixed at 50.
            this.transform.position = new Vector3(Text_Source.transform.localPosition.x, Text_Source.transform.localPosition.y, 50);
            iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1, "time", 0, "delay", 0, "easetype", iTween.EaseType.linear));
            GetComponent<GUIText>().text = "+" + Number_ToShow.ToString();
            iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 1, "delay", 0.1, "easetype", iTween.EaseType.linear));

            // Rises 0.055 in local units over 1 s, while the fade above starts after 0.1 s and
            // also runs 1 s.
            iTween.MoveTo(this.gameObject, iTween.Hash("y", this.transform.localPosition.y + 0.055f, "time", 1, "islocal", true, "delay", 0.01, "easetype", iTween.EaseType.easeOutSine));
            print("Text_Up");
        }
    }
    public void TextUpClone(GUIText Text_Source, int Number_ToShow, Vector3 Pos)
    {

        if (Text_Source != null)
        {
            // WorldToViewportPoint maps the world point to viewport coordinates (0 to 1 across the
            // screen), which is the space GUIText positions use.
            Clone = Instantiate(MainText, Camera.main.WorldToViewportPoint(Pos), Quaternion.identity) as GameObject;
            Clone.gameObject.SetActive(true);
         
            Clone.GetComponent<GUIText>().text = "+" + Number_ToShow;
            // Integer division scales font with screen width, e.g. 1920 / 35 = 54.
            Clone.GetComponent<GUIText>().fontSize=(Screen.width/35);
        
            
        
        }
    }
    public void TextUpClone2(GUIText Text_Source, int Number_ToShow, Vector3 Pos)
    {

        if (Text_Source != null)
        {

            Clone2 = Instantiate(MainText2, Camera.main.WorldToViewportPoint(Pos), Quaternion.identity) as GameObject;
            Clone2.gameObject.SetActive(true);

            // The label is always "+1", whatever count is passed.
            Clone2.GetComponent<GUIText>().text = "+1";
            Clone2.GetComponent<GUIText>().fontSize = (Screen.width / 35);

        
        }
    }
}
