/*
 * Wraps one AN_PlusButton behind a singleton found in the scene. Create builds the button for a
 * market URL ending in AdIDs.GamePackageName, positions it and hides it. Show and Hide toggle both
 * the button and a shared hidden flag, and resuming from pause refreshes the button only while it
 * is shown.
 */
using UnityEngine;

    public class GPlus : MonoBehaviour
    {

        private AN_PlusButton PlusButton;
        private static GPlus _instance;
        private string PlusUrl = "https://market.android.com/details?id=";
        /// <summary>
        /// Static, so the shown or hidden state is shared by every GPlus instance.
        /// </summary>
        private static bool isHidden = true;

        public static GPlus Instance
        {
            get
            {
                // Searched again on each access until a GPlus exists in the scene; otherwise null
                // is returned.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GPlus>();
                }

                return _instance;
            }
        }

        public void Create()
        {
            // Appends in place, so each further call to Create adds the package name again.
            PlusUrl += AdIDs.GamePackageName;
            Debug.LogWarning("Gplus URL :: " + PlusUrl);

            PlusButton = new AN_PlusButton(PlusUrl, AN_PlusBtnSize.SIZE_STANDARD, AN_PlusBtnAnnotation.ANNOTATION_BUBBLE);

            PlusButton.SetGravity(TextAnchor.MiddleRight);
            SetPosition(2, 2);
            // Starts hidden until Show is called.
            Hide();
        }

        public void Hide()
        {
            isHidden = true;

            if (PlusButton != null)
            {
                PlusButton.Hide();
            }
        }

        public void Show()
        {
            isHidden = false;
            if (PlusButton != null)
            {
                PlusButton.Show();
            }
        }

        void OnApplicationPause(bool IsPaused)
        {
            // Refreshes only on resume and while shown.
            if (!IsPaused)
            {
                if (PlusButton != null && !isHidden)
                {
                    PlusButton.Refresh();
                    Debug.Log("+1 buttons refreshed");
                }
            }
        }

        public void SetPosition(int x, int y)
        {
            if (PlusButton != null)
            {
                PlusButton.SetPosition(x, y);
            }
        }
    }
