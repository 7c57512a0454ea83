/*
 * Base for tk2d buttons: createSubscription hooks the sibling tk2dUIItem's click to a short
 * delayed call of the overridable action.
 */
using UnityEngine;
using System.Collections;

public class Presstk2dUIBtn : MonoBehaviour {

    protected void createSubscription()
    {
        gameObject.GetComponent<tk2dUIItem>().OnClick += doAction;
    }

    private void doAction()
    {
        StartCoroutine(startAct());
    }

    private IEnumerator startAct()
    {
        // Waits 0.1 × timeScale game seconds, which is about 0.1 real seconds whenever timeScale
        // is above zero.
        yield return new WaitForSeconds(0.1f * Time.timeScale);
        action();
    }

    protected virtual void action()
    {
        Debug.LogWarning("empty");
    }
}
