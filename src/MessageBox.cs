/*
 * Shows a message, then a coroutine waits, plays Close if the Animator is still in Open, and
 * destroys the object half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{

    public Text messageText;
    public float messageDelay = 0.0f;

    public void Open (string text, float delay = 0.0f)
    {
        messageText.text = text;

        // A zero delay, which is the default, falls back to messageDelay.
        if (delay == 0.0f)
            delay = messageDelay;

        StartCoroutine(Close(delay));
    }

    IEnumerator Close (float delay)
    {
        yield return new WaitForSeconds(delay);

        Animator animator = GetComponent<Animator>();
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Open"))
        {
            animator.Play("Close");
        }


        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);

    }
}
