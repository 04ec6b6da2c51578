/*
 * Keeps a number-and-icon group centred horizontally as its value changes. setValue writes the
 * text, then realigns at once and again 0.1 seconds later. realign jumps straight to the target
 * when it is more than 30 units away, and otherwise lets Update glide toward it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CenterAligner : MonoBehaviour
{
	public Text text;
	public RectTransform textRT;
	public RectTransform icon;
	public float topPos = 0;
	private float _timeout;
	private bool _upd;

	private Vector2 _targetPos;
	private bool _move;

	public RectTransform rectTransf;

	void OnDrawGizmos()
	{
	}

	public void setValue(int val)
	{
		realign();
		
		text.text = val.ToString();

		_timeout = 0.1f;
		_upd = true;

	}

	void Update()
	{
		if (_upd)
		{
			_timeout -= Time.deltaTime;
			if (_timeout <= 0)
			{
				_upd = false;
				realign();
			}
		}

		if (_move)
		{
			// MoveTowards moves at most deltaTime units per frame, and motion stops once within 2
			// units of the target.
			rectTransf.anchoredPosition = Vector2.MoveTowards(rectTransf.anchoredPosition, _targetPos, Time.deltaTime);
			_move = (Vector2.Distance(rectTransf.anchoredPosition, _targetPos) > 2);
		}
	}

	void realign()
	{
		if (rectTransf == null)
		{
			rectTransf = GetComponent<RectTransform>();
		}

		if (rectTransf == null) return;

		float iconW = UnityEngine.UI.LayoutUtility.GetPreferredWidth(icon);
		float textW = UnityEngine.UI.LayoutUtility.GetPreferredWidth(textRT);


		// Half of text width minus icon width plus 40. For example, text 100 and icon 20 give x =
		// 60, so the target x is -60.
		float x = (textW - iconW + 40)/ 2;
		
		_targetPos = new Vector2(-x, topPos);

		float dist = Vector2.Distance(rectTransf.anchoredPosition, _targetPos);

		if (dist > 30)
		{
			rectTransf.anchoredPosition = _targetPos;

		}
		else
		{
			_move = dist > 2;
		}
	}
	

}
