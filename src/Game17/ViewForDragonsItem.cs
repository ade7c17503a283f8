namespace Game17 {
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// One page of the dragon carousel: its button reports its index, and it is marked while centred.
	/// </summary>
	internal sealed class ViewForDragonsItem : MonoBehaviour {
		[SerializeField] private Button m_Button;
		[SerializeField] private GameObject m_SelectGo;

		private int _index;

		internal void Init(int index, Action<int> onClick) {
			_index = index;
			m_Button.onClick.AddListener(() => onClick(_index));
		}

		/// <summary>The carousel moved: centredIndex is the page in the middle, offset how far past it (in pages) the view is.</summary>
		internal void _ValueChanged(int centredIndex, float offset) {
			m_SelectGo.SetActive(centredIndex == _index);
		}
	}
}
