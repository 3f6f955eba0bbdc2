/*
 * Fades the alpha of this object's Image, or of every Image beneath it, from one value to another.
 * FadeIn sets the start alpha at once, then an iTween value tween calls FadeValueChange each frame
 * with the interpolated alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SpriteFader: MonoBehaviour {
	
	List<Image> sprites = new List<Image>();
	
	public void FadeIn(float startAlpha, float endAlpha, float time, bool recursive) {
		// The list is replaced on every call, so a tween still running from an earlier call
		// updates the newly collected images.
		sprites = new List<Image>();
		if (recursive) {
			// Passing true includes inactive children; the object's own Image is included too.
			var tempSprites = this.GetComponentsInChildren<Image>(true);
			foreach (var tempSprite in tempSprites) {
				sprites.Add(tempSprite);
			}
		} else {
			Image image = this.GetComponent<Image>();
			if (image != null) {
				sprites.Add(image);
			}
		}

		if (sprites.Count > 0) {
			foreach (var sprite in sprites) {
				Color c = sprite.color;
				c.a = startAlpha;
				sprite.color = c;
			}
			iTween.ValueTo (gameObject, iTween.Hash (
				"from", startAlpha,
				"to", endAlpha,
				"time", time,
				"onupdate", "FadeValueChange"
			));
		}
	}
	
	/// <summary>
	/// Only alpha is changed; each image keeps its RGB.
	/// </summary>
	void FadeValueChange (float value) {
		foreach (var sprite in sprites) {
			Color c = sprite.color;
			c.a = value;
			sprite.color = c;
		}
	}
}
