/*
 * Drives a 3D heads-up display each frame from static state on CarScript2. While the game is
 * paused and not over, it only animates a floating pause marker. Otherwise it writes the distance
 * (or the tutorial progress) and the progress percentage into digit quads, choosing a cell of a
 * 9×9 texture atlas through each material's _UVScaleTranslate vector. It also colours and scales
 * an energy bar and makes the whole HUD trail a joint transform in height and rotation. Start must
 * run first, because it captures the rest positions that Update restores every frame.
 */
using System;
using UnityEngine;
[Serializable]
public class HUDScript : MonoBehaviour
{
	public Transform energyBar;
	public Transform number0;
	public Transform number1;
	public Transform number2;
	public Transform number3;
	public Transform number4;
	public Transform number5;
	public Transform number6;
	public Transform numberDot;
	public Transform percent;
	public Transform number0p;
	public Transform number1p;
	public Transform number2p;
	public Transform number3p;
	public Transform pauseObj;
	public float energy;
	public Transform joint;
	public Quaternion jointQuaternion;
	public float originalContainerOffset;
	public float originalJointOffset;
	public Transform digitContainer;
	/// <summary>
	/// Smoothed world y of the joint, which closes half the gap to the joint each frame.
	/// </summary>
	public float jointOffset;
	/// <summary>
	/// Phase for the pause marker's sine wobble.
	/// </summary>
	private float pauseObjAnim;
	private Vector3 pauseObjOriginalPos;
	private float emergencyEnergyInitialScale;
	private Vector3 originalPercent;
	/// <summary>
	/// Fades toward 0 at game over and is otherwise eased toward 1 or 0.25 while it is above 0.5.
	/// </summary>
	private float hudOpacity;
	/// <summary>
	/// Approaches 1 while shadingOverride is above 0.75 and decays toward 0 otherwise.
	/// </summary>
	public float invertBarColor;
	public virtual void Start()
	{
		// Update restores these rest positions before applying its offsets, so the offsets never
		// accumulate from frame to frame.
		originalPercent = percent.localPosition;
		originalJointOffset = transform.position.y;
		jointQuaternion = Quaternion.identity;
		originalContainerOffset = digitContainer.localPosition.z;
		hudOpacity = 1f;
		pauseObjOriginalPos = pauseObj.localPosition;
	}
	public virtual void Opacize()
	{
		// Any value above 0.5 is eased back toward 1 or 0.25 in Update, so this is a temporary
		// boost rather than a fixed level.
		hudOpacity = 2f;
	}
	public virtual void Update()
	{
		// The phase advances 0.01 per frame while paused and 0.1 otherwise, so the marker drifts
		// slowly while it is visible.
		if (CarScript2.paused != 0)
		{
			pauseObjAnim += 0.01f;
		}
		else
		{
			pauseObjAnim += 0.1f;
		}
		// While paused during play, only the marker moves and the rest of the HUD keeps its last
		// layout. Paused at game over falls through to the else branch.
		if (CarScript2.paused != 0 && CarScript2.gameOver == 0)
		{
			// Resetting to the rest position first keeps the three sine offsets from piling up.
			// Each axis wobbles ±0.2, at 1, 0.333 and 0.1234 times the phase.
			pauseObj.localPosition = pauseObjOriginalPos;
			pauseObj.localPosition = new Vector3(pauseObj.localPosition.x + (Mathf.Sin(pauseObjAnim) * 0.2f), pauseObj.localPosition.y, pauseObj.localPosition.z);
			pauseObj.localPosition = new Vector3(pauseObj.localPosition.x, pauseObj.localPosition.y + (Mathf.Sin(pauseObjAnim * 0.333f) * 0.2f), pauseObj.localPosition.z);
			pauseObj.localPosition = new Vector3(pauseObj.localPosition.x, pauseObj.localPosition.y, pauseObj.localPosition.z + (Mathf.Sin(pauseObjAnim * 0.1234f) * 0.2f));
			foreach (Transform child in pauseObj)
			{
				child.renderer .enabled = true;
			}
		}
		else
		{
			foreach (Transform child in pauseObj)
			{
				child.renderer .enabled = false;
			}
			if (CarScript2.gameOver != 0)
			{
				// This multiplies by 0.9 per frame, so the opacity halves in about 7 frames.
				hudOpacity *= 0.9f;
				number0.renderer .enabled = false;
				number1.renderer .enabled = false;
				number2.renderer .enabled = false;
				number3.renderer .enabled = false;
				number4.renderer .enabled = false;
				number5.renderer .enabled = false;
				number6.renderer .enabled = false;
				numberDot.renderer .enabled = false;
			}
			else 
			{
				// Easing only happens while hudOpacity is above 0.5, closing a tenth of the gap
				// each frame. Once it reaches 0.5 or less it stays there until Opacize or the
				// game-over fade changes it.
				if (CarScript2.shadingOverride > 0.75f)
				{
					if (hudOpacity <= 0.5f)
					{
					}
					else 
					{
						hudOpacity += (1f - hudOpacity) * 0.1f;
					}
				}
				else 
				{
					if (hudOpacity <= 0.5f)
					{
					}
					else 
					{
						hudOpacity += (0.25f - hudOpacity) * 0.1f;
					}
				}
			}
			if (CarScript2.shadingOverride <= 0.75f)
			{
				invertBarColor *= 0.9f;
			}
			else 
			{
				invertBarColor = Mathf.Lerp(invertBarColor, 1f, 0.1f);
			}
			// The meters value is truncated to an int, and in tutorial mode tutorialProgress
			// replaces it. For example, 4271 splits into the digits 0, 4, 2, 7 and 1.
			int displayValue = (int)CarScript2.meters;
			if (CarScript2.tutorial != 0)
			{
				displayValue = CarScript2.tutorialProgress;
			}
			int tenThousands = displayValue / 10000;
			int thousands = displayValue % 10000 / 1000;
			int hundreds = displayValue % 1000 / 100;
			int tens = displayValue % 100 / 10;
			int units = displayValue % 10;
			// The container z is reset, then shifted 0.5 further for each leading digit the value
			// lacks. The checks cascade, so 42 passes the <10000, <1000 and <100 tests and ends at
			// originalContainerOffset − 1.5.
			digitContainer.localPosition = new Vector3(digitContainer.localPosition.x, digitContainer.localPosition.y, originalContainerOffset);
			if (displayValue < 10000)
			{
				digitContainer.localPosition = new Vector3(digitContainer.localPosition.x, digitContainer.localPosition.y, originalContainerOffset - 0.5f);
				// A leading digit the value doesn't reach gets an all-zero scale/translate vector
				// instead of a digit cell.
				number0.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0f, 0f, 0f, 0f));
			}
			else 
			{
				// Atlas cells are 0.1111 wide and high. Digit d sits in column d % 6 and in row d
				// / 6, counted down from 0.8889, so 7 maps to x 0.1111, y 0.7778.
				number0.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (tenThousands % 6), 0.8889f - (0.1111f * (tenThousands / 6))));
			}
			if (displayValue < 1000)
			{
				digitContainer.localPosition = new Vector3(digitContainer.localPosition.x, digitContainer.localPosition.y, originalContainerOffset - 1f);
				number1.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0f, 0f, 0f, 0f));
			}
			else 
			{
				number1.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (thousands % 6), 0.8889f - (0.1111f * (thousands / 6))));
			}
			if (displayValue < 100)
			{
				digitContainer.localPosition = new Vector3(digitContainer.localPosition.x, digitContainer.localPosition.y, originalContainerOffset - 1.5f);
				number2.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0f, 0f, 0f, 0f));
			}
			else 
			{
				number2.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (hundreds % 6), 0.8889f - (0.1111f * (hundreds / 6))));
			}
			if (displayValue < 10)
			{
				digitContainer.localPosition = new Vector3(digitContainer.localPosition.x, digitContainer.localPosition.y, originalContainerOffset - 2f);
				number3.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0f, 0f, 0f, 0f));
			}
			else 
			{
				number3.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (tens % 6), 0.8889f - (0.1111f * (tens / 6))));
			}
			// The units digit is always set, so a value of 0 still shows one digit.
			number4.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (units % 6), 0.8889f - (0.1111f * (units / 6))));
			// number5 and number6 show fixed atlas cells after the number, except in tutorial
			// mode, where both are hidden.
			if (CarScript2.tutorial != 0)
			{
				number5.renderer .enabled = false;
				number6.renderer .enabled = false;
			}
			else if (CarScript2.gameOver == 0)
			{
				number5.renderer .enabled = true;
				number6.renderer .enabled = true;
				number5.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.5555f, 0.7778f));
				number6.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0f, 0.6667f));
			}
			// The dot appears only from 1000 up, as a thousands separator, and not at game over.
			if (displayValue > 999 && CarScript2.gameOver == 0)
			{
				numberDot.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.4444f, 0.7778f));
				numberDot.renderer .enabled = true;
			}
			else 
			{
				numberDot.renderer .enabled = false;
			}
			// energy closes a tenth of the gap to progress each frame, so the bar lags the percent
			// digits, which read progress directly.
			energy = Mathf.Lerp(energy, CarScript2.progress, 0.1f);
			float barLevel = energy;
			barLevel = Mathf.Max(barLevel, 0f);
			Vector4 red = new Vector4(1f, 0f, 0f, 1f);
			Vector4 yellow = new Vector4(1f, 0.9019f, 0f, 1f);
			Vector4 blue = new Vector4(0.2117f, 0.6431f, 1f, 1f);
			Vector4 barColor = new Vector4(0f, 0f, 0f, 0f);
			// Below 0.333 the bar is pure red, from 0.333 to 0.666 it blends red to yellow, and
			// above that it blends yellow to blue. The ×3 maps each third onto t from 0 to 1, so a
			// level of 0.5 gives t ≈ 0.5. Above 1, t exceeds 1 and Vector4.Lerp clamps it.
			if (barLevel > 0.666f)
			{
				barColor = Vector4.Lerp(yellow, blue, (barLevel - 0.666f) * 3f);
			}
			else 
			{
				if (barLevel >= 0.333f)
				{
					barColor = Vector4.Lerp(red, yellow, (barLevel - 0.333f) * 3f);
				}
				else 
				{
					barColor = red;
				}
			}
			energyBar.renderer .material.SetVector("_Color", barColor);
			// Only the y scale follows the level, with no upper limit.
			energyBar.localScale = new Vector3(1f, barLevel, 1f);
			// The progress is scaled by 100.5 and truncated, so 1.0 shows 100 and 0.5 shows 50
			// (from 50.25). Negative values are clamped to 0.
			int percentValue = (int)(CarScript2.progress * 100.5f);
			if (percentValue < 0)
			{
				percentValue = 0;
			}
			int percentHundreds = percentValue % 1000 / 100;
			int percentTens = percentValue % 100 / 10;
			int percentUnits = percentValue % 10;
			// The percent sign moves +0.35 in z when a hundreds digit shows and −0.4 when only the
			// units digit shows. The two cases exclude each other.
			percent.localPosition = originalPercent;
			if (percentValue < 100)
			{
				number0p.renderer .enabled = false;
			}
			else 
			{
				percent.localPosition = new Vector3(percent.localPosition.x, percent.localPosition.y, percent.localPosition.z + 0.35f);
				number0p.renderer .enabled = true;
				number0p.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (percentHundreds % 6), 0.8889f - (0.1111f * (percentHundreds / 6))));
			}
			if (percentValue < 10)
			{
				percent.localPosition = new Vector3(percent.localPosition.x, percent.localPosition.y, percent.localPosition.z - 0.4f);
				number1p.renderer .enabled = false;
			}
			else 
			{
				number1p.renderer .enabled = true;
				number1p.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (percentTens % 6), 0.8889f - (0.1111f * (percentTens / 6))));
			}
			number2p.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.1111f * (percentUnits % 6), 0.8889f - (0.1111f * (percentUnits / 6))));
			// This is a fixed cell that does not depend on the value.
			number3p.renderer .material.SetVector("_UVScaleTranslate", new Vector4(0.1111f, 0.1111f, 0.6666f, 0.8889f));
			// The bar is hidden whenever initialOffset exceeds 5.
			if (CarScript2.initialOffset <= 5f)
			{
				energyBar.renderer .enabled = true;
			}
			else 
			{
				energyBar.renderer .enabled = false;
			}
			// Height closes half the gap to the joint each frame while rotation closes only 5%, so
			// the tilt lags the height.
			jointOffset = Mathf.Lerp(jointOffset, joint.position.y, 0.5f);
			{
				float newY = jointOffset;
				Vector3 hudPosition = transform.position;
				hudPosition.y = newY;
				transform.position = hudPosition;
			}
			jointQuaternion = Quaternion.Lerp(jointQuaternion, joint.rotation, 0.05f);
			transform.rotation = jointQuaternion;
			// A turbo of 1 gives a scale of 1.25. ObstacleScript sets turbo negative on a hit, so
			// the scale is floored at 1.
			float hudScale = 1f + (CarScript2.turbo * 0.25f);
			if (hudScale >= 1f)
			{
			}
			else 
			{
				hudScale = 1f;
			}
			transform.localScale = new Vector3(hudScale, hudScale, hudScale);
		}
	}
}
