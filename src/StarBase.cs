/*
 * Animates one star sprite, with its last and newStar flags set by StarManager before its tweens
 * start. SetParticle bounces the star up to a local scale of 80. SetNewStartParticle moves the
 * object toward moveTarget, and iTween's oncomplete message then calls FinishNewStarTween on this
 * object, which hides the bonus particle, spins the rotate object and shrinks the scale object.
 * Only a star marked last, with a target and a non-empty message name, forwards onComplete to
 * onCompleteTarget.
 */
using UnityEngine;

public class StarBase : MonoBehaviour
{
	public UISprite star;

	public StarManager starManager;

	public GameObject scaleObject;

	public GameObject rotateObject;

	public GameObject moveTarget;

	public GameObject onCompleteTarget;

	public string onComplete;

	public ParticleSystem bonusParticle;

	public ParticleSystem heartParticle;

	[HideInInspector]
	public bool last;

	[HideInInspector]
	public bool newStar;

	private const float defaultScale = 80f;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetParticle()
	{
		// Only a last star with a usable callback gets the completion message; every other star
		// just bounces.
		if (this.last && this.onCompleteTarget != null && this.onComplete != null && this.onComplete != string.Empty)
		{
			iTween.ScaleTo(this.star.gameObject, iTween.Hash("x", defaultScale, "y", defaultScale, "islocal", true, "time", 1.2f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", this.onCompleteTarget, "oncomplete", this.onComplete));
		}
		else
		{
			iTween.ScaleTo(this.star.gameObject, iTween.Hash("x", defaultScale, "y", defaultScale, "islocal", true, "time", 1.2f, "easetype", iTween.EaseType.easeOutBounce));
		}
	}

	public void SetNewStartParticle()
	{
		if (this.moveTarget != null)
		{
			// The destination is the target's local position minus the manager's, e.g. target at
			// (100, 50) and manager at (20, 10) moves this object to local (80, 40).
			iTween.MoveTo(base.gameObject, iTween.Hash("x", this.moveTarget.transform.localPosition.x - this.starManager.transform.localPosition.x, "y", this.moveTarget.transform.localPosition.y - this.starManager.transform.localPosition.y, "time", 0.75f, "islocal", true, "easetype", iTween.EaseType.easeInOutCubic, "oncompletetarget", base.gameObject, "oncomplete", "FinishNewStarTween"));
		}
	}

	public void FinishNewStarTween()
	{
		this.bonusParticle.gameObject.SetActive(false);
		if (this.last && this.onCompleteTarget != null && this.onComplete != null && this.onComplete != string.Empty)
		{
			// The heart particle plays only on this last-star branch, alongside the forwarded
			// callback.
			iTween.RotateTo(this.rotateObject, iTween.Hash("z", 720, "time", 0.3f, "oncompletetarget", this.onCompleteTarget, "oncomplete", this.onComplete));
			this.heartParticle.gameObject.SetActive(true);
			this.heartParticle.Play();
		}
		else
		{
			iTween.RotateTo(this.rotateObject, iTween.Hash("z", 720, "time", 0.3f));
		}
		iTween.ScaleTo(this.scaleObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.5f));
	}
}
