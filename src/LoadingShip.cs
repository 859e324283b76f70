/*
 * Shows a spinning ship while the player signs in to the platform game services, then loads the
 * Main scene. Awake initialises the cloud store and Start requests sign-in. Either result shows a
 * localized alert, and its button sets _connect. Update keeps rotating the ship, and on the frame
 * it sees _connect it starts the scene load and clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;
using I2.Loc;
using UnityEngine.SceneManagement;

public class LoadingShip : MonoBehaviour
{

    [SerializeField]
    private GameObject Ship;
    private CloudSave CloudSave;
    [SerializeField]
    private float speed;
    private bool _connect;

    private void Awake()
    {
        CloudSave = this.gameObject.GetComponent<CloudSave>();
        CloudSave.Init();
    }

    private void Start()
    {
        // A failed sign-in still lets the game continue; only the alert text differs.
        NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) =>
        {
            if(_success)
            {
                NPBinding.UI.ShowAlertDialogWithSingleButton(ScriptLocalization.Get("LoginTitleOK"), ScriptLocalization.Get("LoginMessageOK"), ScriptLocalization.Get("LoginButtonOK"), (string _buttonPressed) =>
                {
                    _connect = true;
                });
            }
            else
            {
                NPBinding.UI.ShowAlertDialogWithSingleButton(ScriptLocalization.Get("LoginTitleBAD"), ScriptLocalization.Get("LoginMessageBAD"), ScriptLocalization.Get("LoginButtonOK"), (string _buttonPressed) =>
                {
                    _connect = true;
                });
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
        Ship.transform.Rotate(0, 0, speed * Time.deltaTime);
        if (_connect)
        {
            StartCoroutine(LoadYourAsyncScene());
            // Clearing the flag keeps a new load coroutine from starting every frame.
            _connect = false;
        }

    }

    IEnumerator LoadYourAsyncScene()
    {
        // The Application loads the Scene in the background as the current Scene runs.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Main");

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            // Checks the load once a second; when loading finishes, Main replaces this scene.
            yield return new WaitForSeconds(1);
        }
    }

}
