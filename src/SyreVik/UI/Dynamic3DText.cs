/*
 * Wraps a TextMesh so its text can be set early. In Start it tints the renderer's material with
 * TextColor and switches the material to a shader found by name, so TextColor changes made after
 * Start are not applied.
 */
using UnityEngine;

namespace SyreVik.UI
{
	public class Dynamic3DText : MonoBehaviour
	{
		#region Public Properties

		public string SortingLayer = "Default";

		public int SortingOrder;

		public Color TextColor = Color.white;

		public string Text
		{
			get
			{
				return mTextMesh.text;
			}

			set
			{
				// The TextMesh is looked up here too, so setting Text on an object whose Awake has
				// not run still works.
				if (!mTextMesh) {
					mTextMesh = GetComponent<TextMesh>();
				}

				mTextMesh.text = value;
			}
		}

		public TextMesh TextMesh
		{
			get
			{
				return mTextMesh;
			}
		}

		#endregion



		#region Private Fields

		private TextMesh mTextMesh;

		#endregion



		#region Unity Magic

		protected void Awake()
		{
			mTextMesh = GetComponent<TextMesh>();
		}

		private void Start()
		{
			mTextMesh = GetComponent<TextMesh>();

			if (mTextMesh != null) {
				mTextMesh.GetComponent<Renderer>().material.color = TextColor;
			}

			Material tmpMat = mTextMesh.GetComponent<Renderer>().material;
			tmpMat.shader = Shader.Find("2D Toolkit/GUITextShader");
			mTextMesh.GetComponent<Renderer>().material = tmpMat;
		}

		private void Update()
		{
		}

		#endregion
	}
}
