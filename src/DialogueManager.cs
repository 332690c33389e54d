/*
 * Shows dialogues. On each DialogueEvent it waits startDelay, publishes UIActiveEvent(true), shows
 * the speaker and the first sentence, and starts listening for proceed input. Each proceed shows
 * the next sentence. After the last one it stops listening, clears both texts and publishes
 * UIActiveEvent(false) and then DialogueFinishedEvent with the id.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public bool DEBUG_LOG;
    public Text nameText;
    public Text dialogueText;

    private string[] sentences;
    private int next;
    private int id;

    private void DebugLog(string message)
    {
        if (DEBUG_LOG)
        {
            Debug.Log("DialogueManager: " + message);
        }
    }

    void Start()
    {
        EventManager.Subscribe<DialogueEvent>(this, DialogueHandler);
    }

    void DialogueHandler(DialogueEvent de)
    {
        StartCoroutine(StartDialogue(de));
    }

    IEnumerator StartDialogue(DialogueEvent de)
    {
        yield return new WaitForSeconds(de.startDelay);
        DebugLog("Starting dialogue " + de.id + " of " + de.dialogue.name);
        EventManager.Publish(new UIActiveEvent(true));
        sentences = de.dialogue.sentences;
        next = 0;
        id = de.id;
        nameText.text = de.dialogue.name;
        EventManager.Subscribe<InputUIProceedEvent>(this, ProceedHandler);
        ShowNextSentence();
    }

    void ProceedHandler(InputUIProceedEvent iuipe)
    {
        ShowNextSentence();
    }

    void ShowNextSentence()
    {
        // With two sentences, the start shows the first, one proceed shows the second and the next
        // proceed ends the dialogue; with no sentences it ends at once. These fields are shared,
        // so a dialogue starting before another ends replaces its sentences and id.
        if (next < sentences.Length)
        {
            dialogueText.text = sentences[next++];
            return;
        }

        DebugLog("Finished dialogue " + id);
        EventManager.Unsubscribe<InputUIProceedEvent>(this);
        nameText.text = "";
        dialogueText.text = "";
        EventManager.Publish(new UIActiveEvent(false));
        EventManager.Publish(new DialogueFinishedEvent(id));
    }
}
