/*
 * Shows a floating number label for damage or recovery. A start method places this object at the
 * target's local coordinates, resets the child label and tweens it vertically for 0.4 seconds with
 * iTween. The tween's completion callback, AttackEnd, clears the text and stops the sideways drift
 * that Update applies every frame while playflag is set.
 */
using UnityEngine;


public class DamageLabelMove : MonoBehaviour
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
                // Drift is in whole local units per frame, so its speed depends on frame rate.
                transform.localPosition = transform.localPosition + Vector3.right * ram;
        }
    }

    /// <summary>
    /// ダメージ表記アニメーションの再生
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="attack">Attack.</param>
    public void AnimetionStart(GameObject target, string attack,bool enemyflag)
    {
        playflag = true;
        damageLabel.text = attack;
        // Random.Range with ints excludes the upper bound, so ram is -2, -1, 0 or 1. Leftward
        // drift is therefore more likely, and 0 means no drift.
        ram = Random.Range(-2, 2);

        // Enemy hits show white 75 units above the target; other hits show red 5 units above it.
        if (enemyflag)
        {
            damageLabel.color = Color.white;
            // The target's local coordinates are copied, so placement matches only when both
            // objects share a parent frame.
            transform.localPosition = new Vector3(target.transform.localPosition.x,target.transform.localPosition.y+75,target.transform.localPosition.z);
        }
        else
        {
            damageLabel.color = Color.red;
            transform.localPosition = new Vector3(target.transform.localPosition.x, target.transform.localPosition.y+5,target.transform.localPosition.z);

        }
  
        // The child is reset before tweening so each run starts from the same offset.
        damageLabel.gameObject.transform.localPosition = Vector3.zero;
        iTween.MoveTo(damageLabel.gameObject, iTween.Hash("y", -40f, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", gameObject, "oncomplete","AttackEnd"));

    }
    public void RecoverAnimetionStart(GameObject target, string recover)
    {
        playflag = true;
        damageLabel.text = recover;
        // A zero ram keeps recovery numbers from drifting sideways.
        ram = 0;
        transform.localPosition = new Vector3(target.transform.localPosition.x, target.transform.localPosition.y + 5, target.transform.localPosition.z);
        damageLabel.gameObject.transform.localPosition = Vector3.zero;
        damageLabel.color = Color.green;
        // Recovery rises linearly to local y 20 instead of bouncing down like damage.
        iTween.MoveTo(damageLabel.gameObject, iTween.Hash("y", 20f, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "AttackEnd"));

    }

    /// <summary>
    /// Reached only through the iTween oncomplete callback named in both start methods.
    /// </summary>
    private void AttackEnd()
    {
        playflag = false;
        damageLabel.text = string.Empty;
    }

}
