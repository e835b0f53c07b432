using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the object tagged Dark. LoadScene goes dark, which OneLevelSound fades out by, and
/// loads the scene once FadeTime has passed.
/// </summary>
public class SceneLoader : MonoBehaviour
{
    [HideInInspector] public bool GoDark;
    [SerializeField] float FadeTime;

    public void LoadScene(string NameScene)
    {
        GoDark = true;
        StartCoroutine(Load(NameScene));
    }

    IEnumerator Load(string NameScene)
    {
        yield return new WaitForSeconds(FadeTime);
        SceneManager.LoadScene(NameScene);
    }
}
