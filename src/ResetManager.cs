/*
 * Reloads the scene named SampleScene when its click handler runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetManager : MonoBehaviour
{
    public void TaskOnClick()
    {
        SceneManager.LoadScene("SampleScene");
    }
}
