/*
 * One social message with id, titles, text, sender, time and a payload dictionary, all settable,
 * plus Dismiss.
 */
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.Social.Message {
	public interface ISocialMessage {
		string id { get;set; }
		string title { get;set; }
		string subTitle { get;set; }
		string message { get;set; }
		string senderId { get;set; }
		DateTime when { get;set; }
		Dictionary< string, object > payload { get;set; }

		void Dismiss();
	}
}
