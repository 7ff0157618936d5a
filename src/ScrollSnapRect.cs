using UnityEngine;
using UnityEngine.UI;

// Pages side by side, one per child of the container; the previous and next buttons move one page.
public class ScrollSnapRect : MonoBehaviour
{
	public Transform _container;
	public Button prevPageButton;
	public Button nextPageButton;
	public int _currentPage;

	int _startingPage;

	// Setting it shows that page, as opening the view does.
	public int startingPage
	{
		get { return _startingPage; }
		set { _startingPage = value; _currentPage = value; }
	}

	void Start()
	{
		prevPageButton.onClick.AddListener(() => SetPage(_currentPage - 1));
		nextPageButton.onClick.AddListener(() => SetPage(_currentPage + 1));
	}

	void SetPage(int page)
	{
		if (page >= 0 && page < _container.childCount)
		{
			_currentPage = page;
		}
	}
}
