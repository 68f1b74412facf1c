/*
 * A short-lived party call badge. After appearTime seconds (60 by default) it plays its tween and
 * destroys itself 2 seconds later. When clicked, it opens a PartyMessage with its call type, team
 * id and player id, tweens, and destroys itself after 1 second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PartyCall : MonoBehaviour
{
    public PartyMessage.MessageType callType;

    public long call_team_id;

    public long call_player_id;

    public UIPlayTween playTween;

    public int appearTime = 60;

    void Start()
    {
        StartCoroutine(Countdown());
    }

    IEnumerator Countdown()
    {
        yield return new WaitForSeconds(appearTime);
        playTween.enabled = true;
        playTween.Play(true);
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }

    public void OnClickCall()
    {
        var go = Pool.Get("UI/Prefab/Party/PartyMessage", Scene.Instance.uiLayer);
        var comp = go.GetComponent<PartyMessage>();
        comp.type = callType;
        comp.msg_team_id = call_team_id;
        comp.msg_player_id = call_player_id;
        // Countdown is still running at this point. Whichever coroutine ends first destroys the
        // object, which stops the other coroutine too.
        StartCoroutine(ClickReaction());
    }

    IEnumerator ClickReaction()
    {
        playTween.enabled = true;
        playTween.Play(true);
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }

}
