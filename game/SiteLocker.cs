/*
 * Gates the game on the page address it runs from. At start it checks the address against a fixed
 * list of substrings and moves to the next scene when one matches; otherwise it stays here and
 * shows a notice. Start sets the flag that OnGUI reads on every GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class SiteLocker : MonoBehaviour
{
    /// <summary>
    /// Starts true so no notice is drawn before Start has decided.
    /// </summary>
    private bool m_bValidSite = true;

    // Use this for initialization
    public virtual void Start()
    {

        bool isAllowed = false;

        // An empty address is accepted outright, and each later check runs only while no earlier
        // one has matched.
        if (Application.absoluteURL == string.Empty) //for the unity editor
        {
            isAllowed = true;
        }
        if (!isAllowed)
        {
            // Each check is a case-sensitive substring search over the whole address.
            isAllowed = Application.absoluteURL.Contains("arcadeportal.example");
        }
        if (!isAllowed)
        {
            isAllowed = (Application.absoluteURL.Contains("playzone.example"));
        }
        if (!isAllowed)
        {
            isAllowed = (Application.absoluteURL.Contains("playzone-es.example"));
        }
        if (!isAllowed)
        {
            isAllowed = (Application.absoluteURL.Contains("freeplayzone.example"));
        }
        if (!isAllowed)
        {
            isAllowed = (Application.absoluteURL.Contains("playzone-it.example"));
        }
        if (!isAllowed)
        {
            isAllowed = (Application.absoluteURL.Contains("playzone-br.example"));
        }
        if (!isAllowed)
        {
            isAllowed = (Application.absoluteURL.Contains("adpartner"));
        }
        if (!isAllowed)
        {
            isAllowed = (Application.absoluteURL.Contains("playzone-mx.example"));
        }
        if (!isAllowed)
        {
            isAllowed = (Application.absoluteURL.Contains("playzone-commx.example"));
        }

        m_bValidSite = isAllowed;

        // Loads the scene one build index past the current one, for example from index 0 to 1, so
        // the next scene must exist in the build list.
        if (isAllowed)
            Application.LoadLevel(Application.loadedLevel + 1);
    }

    public virtual void OnGUI()
    {
        // Runs on every GUI pass, so the label stays on screen for as long as this scene is shown.
        if (!m_bValidSite)
            GUI.Label(new Rect(10, 10, 500, 20), "This game version is exclusive to arcadeportal.example");
    }
}
