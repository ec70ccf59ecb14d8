/*
 * Localizes one object when its scene starts. If the object's name contains one of the listed
 * substrings, the first texture whose name contains the current language code goes onto its
 * exSprite material, and with no match the material keeps its texture. Any other object waits 0.01
 * s and then localizes its SpriteText: the current text is used as a key for TextManager, and the
 * font and material are switched, with extra size and spacing changes for JA.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LocalizationString : MonoBehaviour {
	/// <summary>
	/// Index 0 serves every language except JA and index 1 serves JA; materials pairs with it by
	/// index.
	/// </summary>
	public TextAsset[] font;
    public Material[] materials;
	/// <summary>
	/// Candidate images for image-based text, picked by whether the texture name contains the
	/// language code.
	/// </summary>
	public Texture2D[] textures;
	
	static Dictionary<string, int> elementIndex;
	
	void Awake()
	{
	}
	
	void Start()
	{
		// Branches are tried in order with Contains, which is case sensitive. SignBoard Scene 50
		// also contains Board Scene 50, so it must be tested first. Signboard Scene 5 differs from
		// SignBoard only in case, so it is a separate branch.
		if (gameObject.name.Contains("Logo"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Scene4 Text"))
		{
			// Here the code is lowercased, so with JA the texture needs ja in its name; the other
			// branches need the code as given.
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE.ToLower()))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Clinic Text"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE.ToLower()))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("BG Popup Scene9"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Recipe Soup Text"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Reset Suitcase"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Sign Scene 52"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Cementery Scene 48"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("SignBoard Scene 50"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Board Scene 50"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Board PopUp Scene 50"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Wood PopUp Scene 48"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Plank Scene 44"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("PopUp Map Scene 47"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else if (gameObject.name.Contains("Signboard Scene 5"))
		{
			foreach (Texture2D texture in textures)
			{
				if (texture.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE))
				{
					GetComponent<exSprite>().renderer.material.mainTexture = texture;
					break;
				}
			}
		}
		else
		{
			// Any name not listed above is treated as a text object.
			StartCoroutine(WaitAWhileToChangeText());
		}
	}
	
	/// <summary>
	/// Because of the 0.01 s wait, this runs on a later frame than Start.
	/// </summary>
	IEnumerator WaitAWhileToChangeText()
	{
		yield return new WaitForSeconds(0.01f);
		if (GlobalDefines.Instance.GAME_LANGUAGE != "JA")
		{
			// Other Languages
			GetComponent<SpriteText>().SetFont(font[0], materials[0]);
			
			// Dear Text is translated even when empty and gets a trailing " ,"; other texts are
			// translated only when non-empty, so empty labels stay empty.
			if (gameObject.name.Contains("Dear Text"))
			{
				GetComponent<SpriteText>().Text = TextManager.GetText(GetComponent<SpriteText>().Text) + " ,";
			}
			else
			{
				if (GetComponent<SpriteText>().Text != string.Empty)
					GetComponent<SpriteText>().Text = TextManager.GetText(GetComponent<SpriteText>().Text);
			}
		}
		else
		{
			// kana
			GetComponent<SpriteText>().SetFont(font[1], materials[1]);
			
			// JA sizes are set by exact object name; names not listed keep their size.
			switch (this.gameObject.name)
			{
				case "Dear Text":
					GetComponent<SpriteText>().SetCharacterSize(26.0f);
					break;
				case "Letter Note Text":
				case "Arthur McNealy Text":
				case "Letter Ownership Title Text":
				case "Letter Ownership Text":
					GetComponent<SpriteText>().SetCharacterSize(26.0f);
					break;
				case "If this not you Text":
					GetComponent<SpriteText>().SetCharacterSize(24.0f);
					break;
				case "Static Text":
				case "Static Text2":
					GetComponent<SpriteText>().SetCharacterSize(24.0f);
					GetComponent<SpriteText>().characterSpacing = 1;
					break;
				case "Help_Hint":
				case "Help_Hint2":
					GetComponent<SpriteText>().characterSpacing = 1;
					break;
				case "SubtitleJessica":
					GetComponent<SpriteText>().characterSpacing = 1;
					break;
				case "SubtitleOther":
					GetComponent<SpriteText>().characterSpacing = 1;
					GetComponent<SpriteText>().SetColor(new Color(0.0f, 0.3137255f, 0.7058824f, 1.0f));
					break;
				default:
					break;
			}

			// Spacing 1 is applied to every JA text here, whatever the switch set.
			GetComponent<SpriteText>().characterSpacing = 1;
			
			if (GetComponent<SpriteText>().Text != string.Empty)
				GetComponent<SpriteText>().Text = TextManager.GetText(GetComponent<SpriteText>().Text);

			GetComponent<SpriteText>().removeUnsupportedCharacters = true;
			
			// Loading Text is unhidden only in the JA branch.
			if (this.gameObject.name.Contains("Loading Text"))
			{
				GetComponent<SpriteText>().Hide(false);
			}
		}
	}
}
