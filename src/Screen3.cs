/*
 * Runs a slime-squishing scene in which the player tips the mixed slime out of a bowl and taps two
 * hands to jiggle it until it bursts. Start tints the slime sprite from the globally selected
 * color, and BowlClick chains tweens through DOExtractFromBowl to BarActive, which reveals the
 * progress bar. Hand1Jegle and Hand2Jegle share the countJegle tap counter, and each tap fills the
 * bar. Past the threshold they call Blast and BtnCall to scatter pieces and show end buttons, and
 * RestBtn restores the hands, slime and bar for another round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class Screen3 : MonoBehaviour
{

	/// <summary>
	/// Indexed with ItemColorSelect - 1, so the selection is 1-based: a selection of 1 uses element
	/// 0, and the same sprite is reused for every burst piece.
	/// </summary>
	public Sprite[] BowlColorLayer;
	public GameObject Bar;
	/// <summary>
	/// Tap count shared by both hands. It is a float so countJegle / 16 divides without truncating
	/// to zero.
	/// </summary>
	float countJegle;
	public GameObject ins;
	private GameObject genInstance;

	/// <summary>
	/// Limits BtnCall to one ad per scene load, since RestBtn never clears it.
	/// </summary>
	bool showAds;

	// Use this for initialization
	void Start()
	{
		GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sprite = BowlColorLayer[GameManager.Instance.ItemColorSelect - 1];
		Bar.SetActive(false);
		showAds = false;
	}

	/// <summary>
	/// Each jiggle raises the jelly effect's Speed and Heat, and this loop lowers each by one unit
	/// per second until it is no longer above 1. For example, Heat 3 settles in about two seconds.
	/// </summary>
	private void Update()
	{


		if (GameObject.Find("MBMix2").GetComponent<_2dxFX_Jelly>().Speed > 1)
		{

			GameObject.Find("MBMix2").GetComponent<_2dxFX_Jelly>().Speed -= Time.deltaTime;

		}

		if (GameObject.Find("MBMix2").GetComponent<_2dxFX_Jelly>().Heat > 1)
		{

			GameObject.Find("MBMix2").GetComponent<_2dxFX_Jelly>().Heat -= Time.deltaTime;

		}
		// Escape is also what Unity reports for the Android back button, so either returns to
		// slime selection.
		if (Input.GetKey(KeyCode.Escape))
		{
			SceneManager.LoadScene("SlimeSelection");

		}

	}
	#region Jelly Logic
	void BowlClick()
	{

		// These tweens run together, and the 1 second scale tween's completion starts the
		// extraction step.
		GameObject.Find("Bowl").transform.DOLocalMove(new Vector3(-2,2,0), 1f);

		GameObject.Find("Bowl").transform.DORotate(new Vector3(0, 0, -65), 0.6f, RotateMode.LocalAxisAdd);

		GameObject.Find("Bowl").transform.DOScale(0.7f, 1f).OnComplete(DOExtractFromBowl);

		// Disabled so the bowl cannot be tapped again and restart the sequence.
		GameObject.Find("Bowl").GetComponent<cs2dButton>().enabled = false;

		GameObject.Find("HandHint").transform.DOLocalMove(new Vector3(-2, -12, 0), 1f);
	}

	void DOExtractFromBowl()
	{

		// Reparented so the jump target below is relative to Bottom rather than to the bowl.
		GameObject.Find("MBMix2").transform.SetParent(GameObject.Find("Bottom").transform);

		GameObject.Find("MBMix2").transform.DOLocalJump(new Vector3(0, -1.4f, 0), 3f, 1, 1f);

		// Raised sorting order keeps the slime drawn in front once it leaves the bowl.
		GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sortingOrder = 23;

		GameObject.Find("MBMix2").transform.DORotate(new Vector3(0, 0, 65), 0.8f, RotateMode.LocalAxisAdd);

		GameObject.Find("MBMix2").transform.DOScale(1, 1f);

		// The bowl slides away after the slime lands, and only then is the bar shown. The hands
		// arrive half a second later, at 1.5 seconds.
		GameObject.Find("Bowl").transform.DOLocalMove(new Vector3(-12f, 2, 0), 1f).SetDelay(1f).OnComplete(BarActive);

		GameObject.Find("Hand1").transform.DOLocalMove(new Vector3(2, -2.5f, 0), 1f).SetDelay(1.5f);

		GameObject.Find("Hand2").transform.DOLocalMove(new Vector3(-2, -2.5f, 0), 1f).SetDelay(1.5f);
	
	}

	public void BarActive()
	{

		Bar.SetActive(true);
	}

	void Hand1Jegle()
	{
		GameObject.Find("Hand1").transform.DOPunchPosition(new Vector3(-1,0,0), 0.7f,1,1f).SetEase(Ease.OutBack);

		GameObject.Find("MBMix2").GetComponent<_2dxFX_Jelly>().Heat=Random.Range(2f,4f);

		GameObject.Find("MBMix2").GetComponent<_2dxFX_Jelly>().Speed = Random.Range(1f, 2f);

		// Each tap adds 1/16 to the fill, so the bar is full at 16 taps, but the burst needs a
		// 17th tap because the test is strictly greater than 16.
		countJegle++;

		GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(countJegle / 16, 0.5f);

		if (countJegle > 16)
		{
			Blast();

			countJegle = 0;

			// Pauses any running punch tweens on the hands before the new moves send them below
			// the screen.
			GameObject.Find("Hand1").transform.DOPause();

			GameObject.Find("Hand2").transform.DOPause();

			GameObject.Find("MBMix2").transform.DOScale(Vector2.zero, 0.5f).SetEase(Ease.InBack);

			// Disabling the hand buttons blocks further taps until RestBtn enables them again.
			GameObject.Find("Hand1").GetComponent<cs2dButton>().enabled = false;

			GameObject.Find("Hand2").GetComponent<cs2dButton>().enabled = false;

			GameObject.Find("Hand1").transform.DOLocalMove(new Vector3(2, -12.5f, 0), 0.1f);

			GameObject.Find("Hand2").transform.DOLocalMove(new Vector3(-2, -12.5f, 0), 0.1f);

			Bar.SetActive(false);

			BtnCall();

			SoundManager.PlaySfx("SlimeBreak");

		}


		PlaySound();

		Handheld.Vibrate();

	}

	void Hand2Jegle()
	{
		GameObject.Find("Hand2").transform.DOPunchPosition(new Vector3(1, 0, 0), 0.7f, 1, 1f).SetEase(Ease.OutBack);

		GameObject.Find("MBMix2").GetComponent<_2dxFX_Jelly>().Speed = Random.Range(1f, 2f);

		GameObject.Find("MBMix2").GetComponent<_2dxFX_Jelly>().Heat = Random.Range(2f, 4f);

		countJegle++;
		GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(countJegle / 16, 0.5f);
		if (countJegle > 16)
		{
			Blast();

			countJegle = 0;

			GameObject.Find("Hand1").transform.DOPause();

			GameObject.Find("Hand2").transform.DOPause();

			GameObject.Find("Hand1").GetComponent<cs2dButton>().enabled = false;

			GameObject.Find("Hand2").GetComponent<cs2dButton>().enabled = false;

			GameObject.Find("MBMix2").transform.DOScale(Vector2.zero, 0.5f).SetEase(Ease.InBack);

			GameObject.Find("Hand1").transform.DOLocalMove(new Vector3(2, -12.5f, 0), 0.1f);

			GameObject.Find("Hand2").transform.DOLocalMove(new Vector3(-2, -12.5f, 0), 0.1f);

			Bar.SetActive(false);

			BtnCall();

			SoundManager.PlaySfx("SlimeBreak");
		}

		PlaySound();

		Handheld.Vibrate();
	}

	void PlaySound()
	{
		// The integer overload excludes the upper bound, so this picks 1 through 5. Cases 1 and 4
		// play SlimeJiggle, and 2, 3 and 5 play jegle2.
		switch (Random.Range(1, 6))
		{
			case 1: SoundManager.PlaySfx("SlimeJiggle", 0.5f);
				break;
			case 2: SoundManager.PlaySfx("jegle2", 0.5f);
				break;
			case 3: SoundManager.PlaySfx("jegle2", 0.5f);
				break;
			case 4: SoundManager.PlaySfx("SlimeJiggle", 0.5f);
				break;
			case 5: SoundManager.PlaySfx("jegle2", 0.5f);
				break;
			case 6: SoundManager.PlaySfx("SlimeJiggle", 0.5f);
				break;
		}
	}

	void Blast()
	{
		// Moves the container to the slime so the pieces spawned under it burst from the slime's
		// spot.
		GameObject.Find("JelSet").transform.position = GameObject.Find("MBMix2").transform.position;


		// Five copies are spawned, each jumping to a local target in a different x band, from
		// -3..-1.5 on the left to 2..3 on the right. genInstance keeps only the most recent one.
		genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);

		genInstance.GetComponent<SpriteRenderer>().sprite = BowlColorLayer[GameManager.Instance.ItemColorSelect - 1];

		genInstance.transform.DOLocalJump(new Vector3(Random.Range(-3,-1.5f),Random.Range(-1f, 1f)), 2f, 1, 1f);

		genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);

		genInstance.GetComponent<SpriteRenderer>().sprite = BowlColorLayer[GameManager.Instance.ItemColorSelect - 1];

		genInstance.transform.DOLocalJump(new Vector3(Random.Range(-2f, -1f), Random.Range(-1f, 2f)), 2f, 1, 1f);

		genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);

		genInstance.GetComponent<SpriteRenderer>().sprite = BowlColorLayer[GameManager.Instance.ItemColorSelect - 1];

		genInstance.transform.DOLocalJump(new Vector3(Random.Range(-.5f, .5f), Random.Range(-1f, 2f)), 2f, 1, 1f);

		genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);

		genInstance.GetComponent<SpriteRenderer>().sprite = BowlColorLayer[GameManager.Instance.ItemColorSelect - 1];

		genInstance.transform.DOLocalJump(new Vector3(Random.Range(1f,2f), Random.Range(-1f, 2f)), 2f, 1, 1f);

		genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);

		genInstance.GetComponent<SpriteRenderer>().sprite = BowlColorLayer[GameManager.Instance.ItemColorSelect - 1];

		genInstance.transform.DOLocalJump(new Vector3(Random.Range(2f, 3f), Random.Range(-1f, 2f)), 2f, 1, 1f);

	}

	#endregion

	#region utilities

	void BtnCall()
	{
		// The reset button appears first, and the home, rate and back buttons follow after 2.5
		// seconds.
		GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(0, -2, 0), 0.1f).SetDelay(1.5f);

		GameObject.Find("Home").transform.DOLocalMove(new Vector3(0.5f, 0, 0), 1f).SetDelay(2.5f);

		GameObject.Find("Rate").transform.DOLocalMove(new Vector3(-0.7f, 0, 0), 1f).SetDelay(2.5f);

		GameObject.Find("Back").transform.DOLocalMove(new Vector3(-2, 0, 0), 1f).SetDelay(2.5f);

		GameObject.Find("GlowBtn").transform.DOLocalMove(new Vector3(-11.5f, 0, 0), 1f).SetDelay(0.1f);

		if (showAds == false)
		{
			showAds = true;

			AdsHandler.Instance.ShowUnityAd();
		}
	}

	/// <summary>
	/// Undoes the burst: the hands return, the slime grows back from zero scale, and the tap
	/// buttons and bar come back with the fill reset to 0. countJegle was already zeroed at the
	/// burst.
	/// </summary>
	void RestBtn()
	{
		GameObject.Find("Hand1").transform.DOLocalMove(new Vector3(2, -2.5f, 0), 1f).SetDelay(1.5f);

		GameObject.Find("Hand2").transform.DOLocalMove(new Vector3(-2, -2.5f, 0), 1f).SetDelay(1.5f);

		GameObject.Find("MBMix2").transform.DOScale(Vector2.one, 1f).SetEase(Ease.OutBack).SetDelay(1f);

		GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(-12.0f, -2, 0), 0.1f);

		GameObject.Find("Hand1").GetComponent<cs2dButton>().enabled = true;

		GameObject.Find("Hand2").GetComponent<cs2dButton>().enabled = true;

		Bar.SetActive(true);

		GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(0, 0.1f);

		Bar.SetActive(true);

		SoundManager.PlaySfx("SlimePunch");

		GameObject.Find("GlowBtn").transform.DOLocalMove(new Vector3(1.7f, 0, 0), 1f).SetDelay(0.1f);
	}

	public void Home()
	{

		SoundManager.PlaySfx("SlimePunch");

		SceneManager.LoadScene("StartScreen1");

	}

	public void Rate()
	{
		SoundManager.PlaySfx("SlimePunch");

		// Opens the store listing for this app, using its own package identifier.
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}


	public void Back()
	{
		SoundManager.PlaySfx("SlimePunch");

		SceneManager.LoadScene("SlimeSelection2");

	}

	/// <summary>
	/// As an IEnumerator this runs only when started as a coroutine. It turns on the camera bloom
	/// and ValueLoops and tints both backgrounds for four seconds, then restores white and turns
	/// the effects off.
	/// </summary>
	public IEnumerator GlowBtn()
	{
		Camera.main.GetComponent<Bloom>().enabled = true;

		Camera.main.GetComponent<ValueLoops>().enabled = true;

		GameObject.Find("BgT").GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.3f, 0.4f, 1);

		GameObject.Find("BgB").GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.3f, 0.4f, 1);

		yield return new WaitForSeconds(4);

		GameObject.Find("BgT").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

		GameObject.Find("BgB").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

		Camera.main.GetComponent<Bloom>().enabled = false;

		Camera.main.GetComponent<ValueLoops>().enabled = false;
	}
	#endregion
}
