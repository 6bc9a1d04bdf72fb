/*
 * Scrolls a rich text label from right to left in an endless loop. playAnimation sets the text and
 * the end position, playTween builds a DOTween sequence that waits one second and then moves the
 * label, and PlayAg puts the label back at the right and starts the next cycle.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;

namespace EducationUI
{
	public class WordsNode : GLabel
	{
		private float _width;

		private Sequence _seq;

		public FairyGUI.Controller status;
		public GRichTextField wordsLabel;
		public const string URL = "ui://i5c3g3lsmlliadil3";

		public WordsNode()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		public void playAnimation(string str)
		{
			wordsLabel.text = str;

			// The end position is minus the text width minus 70, so a 500-wide text ends at -570,
			// past the left edge.
			_width = - (wordsLabel.width + 70);

			playTween();
		}
		
		void playTween()
		{
			if(null == _seq)
			{
				_seq = this.CreateSequence();
			}
			else
			{
				// A second playAnimation call while a scroll is running kills the old sequence, so
				// two tweens never move the label at once.
				_seq.Kill();
				_seq = this.CreateSequence();
				wordsLabel.x = 1350;
			}
			_seq.AppendInterval(1f);
			_seq.Append(wordsLabel.DoTweenMoveX(_width, 740f / 60f));
			_seq.OnComplete(PlayAg);
		}

		private void PlayAg()
		{
			wordsLabel.x = 1350;

			playTween();
		}

		public static WordsNode CreateInstance()
		{
			return (WordsNode)UIPackage.CreateObject("EducationUI", "WordsNode");
		}

		override public void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			wordsLabel = (GRichTextField)GetChildAt(0);
		}
	}
}
