/*
 * Plays a floating label on a target. AnimetionStart sets the text, places this object 5 units
 * above the target's local position and bounces the child label down to local y -80 over 0.4
 * seconds. Update drifts it sideways each frame until AttackEnd, called when the tween completes,
 * clears the text.
 */
using UnityEngine;


public class Effect : MonoBehaviour
{

    [HideInInspector]
    public bool playflag = false;

    private int animeCount = 0;

    public UILabel damageLabel;
    private int ram = 0;

    void Update()
    {

        if (playflag)
        {
            transform.localPosition = transform.localPosition + Vector3.right * ram;
        }
    }

    /// <summary>
    /// ダメージ表記アニメーションの再生
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="attack">Attack.</param>
    public void AnimetionStart(GameObject target, string attack)
    {
        playflag = true;
        damageLabel.text = attack;
        // Integer range gives -2 to 1, so the drift favours the left.
        ram = Random.Range(-2, 2);
        transform.localPosition = new Vector3(target.transform.localPosition.x, target.transform.localPosition.y + 5, target.transform.localPosition.z);
        damageLabel.gameObject.transform.localPosition = Vector3.zero;
        iTween.MoveTo(damageLabel.gameObject, iTween.Hash("y", -80f, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", gameObject, "oncomplete", "AttackEnd"));
    }

    private void AttackEnd()
    {
        playflag = false;
        damageLabel.text = string.Empty;
    }
}
