using System;
using System.Collections.Generic;
using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

// The share screen: one of ShareImageFactory's stage-complete pictures whose conditions hold,
// rendered off-screen into the share content, with its text. The platform share sheet is not part
// of this build: sharing logs what it would hand over.
public class ShareMenu : PopupMenu
{
	public Button ShareButton;
	public ShareContent shareContent;

	GameObjectRenderer _renderer;

	protected override void Start()
	{
		base.Start();
		ShareButton.onClick.AddListener(OnShareButtonClicked);
	}

	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();
		List<ShareImage> templates = ShareImageFactory.Instance.Get<StageCompleteShareImage>();
		ShareImage image = Instantiate(templates[UnityEngine.Random.Range(0, templates.Count)]);
		image.Setup(new Dictionary<string, object>());
		shareContent.SetText(image.GetShareText());
		if (_renderer == null)
		{
			_renderer = new GameObjectRenderer();
		}
		RenderConf conf = new RenderConf(image.gameObject, 1200, 627, shareContent.SetTexture);
		conf.CloneMainObject = false;
		conf.CleanUpMainObject = true;
		_renderer.AddRenderToQueue(conf);
	}

	void OnShareButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap");
		AnalyticsUtils.SendUIEvent("share", "share");
		Debug.Log("Share: " + shareContent.GetText());
	}
}
