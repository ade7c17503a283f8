/*
 * Hooks the serialized arrow buttons to the paging handlers while enabled and unhooks them when
 * disabled; initPageIndex sets the first page shown.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class CenterViewPanel : MonoBehaviour
{
	private void OnEnable()
	{
		if (this.mLeftButton)
		{
			this.mLeftButton.onClick.AddListener(new UnityAction(this.OnClickLeft));
		}
		if (this.mRightButton)
		{
			this.mRightButton.onClick.AddListener(new UnityAction(this.OnClickRight));
		}
	}

	private void OnDisable()
	{
		if (this.mLeftButton)
		{
			// RemoveAllListeners also drops listeners added to these buttons by other code, not
			// only those added in OnEnable.
			this.mLeftButton.onClick.RemoveAllListeners();
		}
		if (this.mRightButton)
		{
			this.mRightButton.onClick.RemoveAllListeners();
		}
	}

	[SerializeField]
	private Button mLeftButton;

	[SerializeField]
	private Button mRightButton;

	public int initPageIndex;

	private UnityEngine.UI.CenterView _centerView;
}
