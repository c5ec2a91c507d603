/*
 * Lays out a string as rows of separate 3D text pieces cloned from a prefab, with one row per line
 * break and one piece per run between angle-bracket tags; a run wrapped in a font color tag gets
 * an rgb color. Both setting Text and Start call ResetAllText, which destroys the previous pieces
 * and rebuilds them all. GetFontColor checks the tokens on either side of a run to find its color.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using SyreVik.UI;

public class DynamicTextArea : MonoBehaviour
{
	public Dynamic3DText Dynamic3DTextPrefabe;
	public string m_Text;
	public float FontHeight = 1.3f;
	private List<Dynamic3DText> m_Dynamic3DTextList = new List<Dynamic3DText>();

	public string Text
	{
		get
		{
			return m_Text;
		}

		set
		{
			m_Text = value;
			ResetAllText();
		}
	}

	// Use this for initialization
	private void Start()
	{
		 ResetAllText();   
	}

	private void ResetAllText()
	{
		foreach (Dynamic3DText d in m_Dynamic3DTextList)
		{
			Destroy(d.gameObject);
		}

		m_Dynamic3DTextList.Clear();
		
		// Empty lines still count, so two breaks in a row leave a blank row.
		string[] theLineTokens = m_Text.Split(new string[] { "<br>", "<BR>", "\n"},
		                                      System.StringSplitOptions.None);

        for(int j = 0; j < theLineTokens.Length; j++)
        {
			Vector3 theTextMeshPosition = Dynamic3DTextPrefabe.transform.position;
			// Rows step down by the prefab's rendered height times FontHeight: with a height of
			// 0.5 and FontHeight 1.3, row 2 sits 1.3 below row 0.
			theTextMeshPosition.y = theTextMeshPosition.y - j * Dynamic3DTextPrefabe.TextMesh.GetComponent<Renderer>().bounds.size.y * FontHeight;
           
			string[] theColorTokens = theLineTokens[j].Split(new string[] { "<", ">" },
		                                           System.StringSplitOptions.None);
            
			for (int i = 0; i < theColorTokens.Length; i++)
			{
				string theText = theColorTokens[i].Trim();
				if (theText == string.Empty)
				{
					continue;
				}

				if ((theText.IndexOf("font color=") == 0) ||
				    (theText.IndexOf("/font") == 0))
				{
					continue;
				}

				Dynamic3DText theDynamic3DText = Instantiate(Dynamic3DTextPrefabe) as Dynamic3DText;
				theDynamic3DText.transform.parent = gameObject.transform;
				theDynamic3DText.transform.position = theTextMeshPosition;
				theDynamic3DText.Text = theText;
				m_Dynamic3DTextList.Add(theDynamic3DText);
          
				theTextMeshPosition.x = theTextMeshPosition.x + theDynamic3DText.TextMesh.GetComponent<Renderer>().bounds.size.x;
            
				Color theFontColor;
				if (GetFontColor(i, theColorTokens, out theFontColor) == true)
				{
					// Assigning the color after Instantiate still works because Dynamic3DText
					// copies TextColor to its material only in Start.
					theDynamic3DText.TextColor = theFontColor;
				}

            }
        }
	}
    
	/// <summary>
	/// For "a&lt;font color=rgb(255,0,0)&gt;b&lt;/font&gt;" the tokens are a, font
	/// color=rgb(255,0,0), b, /font and an empty string. Run b at index 2 has the tag at 1 and
	/// /font at 3, so it turns red. Run a at 0 returns false and keeps the prefab's color.
	/// </summary>
	private bool GetFontColor(int columnIndex, string[] theColorTokens, out Color theFontColor)
	{
        theFontColor = Color.white;

        int theFontTagIndex = columnIndex - 1;
		if (theFontTagIndex <= 0)
		{
			return false;
		}

		int theFontTagEndIndex = columnIndex + 1;
		if (theFontTagEndIndex >= theColorTokens.Length)
		{
			return false;
		}

		if (theColorTokens[theFontTagEndIndex].Trim() != "/font")
		{
			return false;
		}

		if (theColorTokens[theFontTagIndex].Trim().IndexOf("font color=") != 0)
		{
			return false;
		}

		Regex theRgbRegex = new Regex(@"rgb\((?<color>(\d+,\d+,\d+))\)");
		Match theRgbMatch = theRgbRegex.Match(theColorTokens[theFontTagIndex].Trim());
		string theColorValue = theRgbMatch.Groups["color"].Value;
		if (theColorValue == string.Empty)
		{
			return false;
		}

		string[] theRgbTokens = theColorValue.Split(new char[] { ',' });
		if (theRgbTokens.Length != 3)
		{
			return false;
		}

		int theColorNumber = 0;
		int.TryParse(theRgbTokens[0], out theColorNumber);
		theFontColor.r = theColorNumber / 255.0f;

		int.TryParse(theRgbTokens[1], out theColorNumber);
		theFontColor.g = theColorNumber / 255.0f;

		int.TryParse(theRgbTokens[2], out theColorNumber);
		theFontColor.b = theColorNumber / 255.0f;
             
		return true;
	}
}
