/*
 * Plays an intro as Animator states named "0" to "4", plus "N-1" variants, and steps forward on
 * each mouse press. End, also reached through the skip button, acts on _type: it starts a game,
 * opens the next intro, finishes the tutorial or shows level complete.
 */
using UnityEngine;

public class Intro1 : MonoBehaviour
{
    [SerializeField] private int _type;
    [SerializeField] private bool _canNext;
    [SerializeField] private int _numAnim = 4;
    Animator _ani;
    int _aniIndex;

    private void Awake()
    {
        _ani = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        // Each enable restarts the sequence from state "0".
        _aniIndex = 0;
        _ani.Play(_aniIndex.ToString());
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The next step comes from the state that is actually playing, not the stored index.
            // For example, in state "2-1" a press plays "3". Presses stop advancing once _numAnim,
            // 4 by default, is reached.
            _aniIndex = GetCurrentPlayingAnimationClip();
            if (_aniIndex < _numAnim)
            {
                _aniIndex++;
                _ani.Play(_aniIndex.ToString());
            }
        }
    }

    public int GetCurrentPlayingAnimationClip()
    {
        AnimatorStateInfo stateInfo = _ani.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.IsName("1") || stateInfo.IsName("1-1"))
        {
            return 1;
        }
        else if (stateInfo.IsName("2") || stateInfo.IsName("2-1"))
        {
            return 2;
        }
        else if (stateInfo.IsName("3") || stateInfo.IsName("3-1"))
        {
            return 3;
        }
        else if (stateInfo.IsName("4") || stateInfo.IsName("4-1"))
        {
            return 4;
        }
        // State "0" and any unknown state map to 0, so a press there plays "1".
        return 0;
    }


    public void EndAnimation()
    {
        _canNext = true;
    }

    public void End()
    {
        _canNext = true;
        // Destroy is deferred until the end of the frame, so the calls after it in each branch
        // still run.
        if (_type == 1)
        {
            Destroy(gameObject);
            GameController.Zone = 2;
            GameController.Level = -1;
            GameController.Instance.StartGame(false);
        }
        else if (_type == 2)
        {
            Destroy(gameObject);
            PageManager.Instance.Intro3.gameObject.SetActive(true);
        }
        else if (_type == 3)
        {
            // Marks the tutorial finished, so the main menu start button goes straight to the zone
            // page from then on.
            GameData.FinishTutorial = true;
            GameController.Instance.StopGame();
            PageManager.Instance.ZonePage.Show();
            Destroy(gameObject);
        }
        else if (_type == 4)
        {
            Destroy(gameObject);
            PageManager.Instance.GamePopup.SetGameComlete();
        }
    }

    public void OnButtonSkipClick()
    {
        End();
    }
}
