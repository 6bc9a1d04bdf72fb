/*
 * Shows one challenge as a list cell: the current condition's title and description, a progress
 * bar with a count, up to two reward icons, and a claim button. reload fills every widget from a
 * ChallengeConfig and keeps it in _data. The claim button asks ChallengeDataHandler for the reward
 * of _data.Id and makes the cell untouchable while it waits. The "ChallengeGetRewardResult"
 * notification makes the cell touchable again. When the claim succeeded for this cell's challenge,
 * it also plays the reward animation for the claimed condition and calls reload to refresh the
 * cell.
 */
using System;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using System.Collections.Generic;
using GameHTTP;
using CommonUI;
using GameLib.NotificationCenter;

namespace ChallengeUI
{
	public class ChallengeCellNode : GComponent
	{
		/// <summary>
		/// Typed views of reward1Node and reward2Node, set once in Awake; the as-cast gives null if
		/// the package child is not an ObjectIconNode.
		/// </summary>
		ObjectIconNode _reward1Node;
		ObjectIconNode _reward2Node;
		
		/// <summary>
		/// Page indices of the status controller as chosen in reload: completed when
		/// allCompleteAndClaim holds, claimable when canClaim(true) holds, none otherwise.
		/// </summary>
		const int none = 0;
		const int claimable = 1;
		const int completed = 2;
		
		/// <summary>
		/// Challenge last passed to reload; the claim button and the result handler both read its
		/// Id, so reload must run before either is used.
		/// </summary>
		ChallengeConfig _data;
		List<ObjectKeyCount> _rewardList;

		public Controller status;
		public Controller rewardCount;
		public GGraph bg;
		public ChallengeDescNode descNode;
		public GTextField titleLabel;
		public GProgressBar progressBar;
		public GTextField countLabel;
		public GLabel reward1Node;
		public GTextField reward1CountLabel;
		public GLabel reward2Node;
		public GTextField reward2CountLabel;
		public GButton claimBtn;

		public const string URL = "ui://a2mlnv4ai9oe3";

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			// Runs after the base call, which binds the child fields from XML, so Awake can use
			// claimBtn and the reward nodes.
			Awake();
		}

		public override void Dispose()
		{
			// Unregisters before the base disposal so the notification center stops calling back
			// into this cell.
			onDestroy();
			base.Dispose();
		}
		
		private void Awake()
		{
			_reward1Node = reward1Node as ObjectIconNode;
			_reward2Node = reward2Node as ObjectIconNode;
			
			claimBtn.onClick.Add(claimBtnEvent);
			
			// Registered with this cell as owner so onDestroy can remove it by the same name and
			// owner; the notification comes for any challenge's claim, so the handler filters by
			// challengeId below.
			GameLib.NotificationCenter.NotificationCenter.Default.Register("ChallengeGetRewardResult", this, (msg) =>
			{
				// Re-enabled for every result, success or error, undoing the lock set in
				// claimBtnEvent.
				touchable = true;
				WebSocketRequest request = msg.Source as WebSocketRequest;
				HTTPMessage message = msg.UserInfo as HTTPMessage;
				if(message.ErrorCode == ErrorCode.NONE)
				{
					int challengeId = DictionaryConvert.intValue(request.Params, "challengeId");
					// Every cell gets this notification; only the one showing the requested
					// challenge animates and reloads.
					if(_data.Id == challengeId)
					{
						int conditionId = DictionaryConvert.intValue(request.Params, "conditionId");
						
						// The condition comes from the request rather than the current one, since
						// reload below may show a different current condition after the claim.
						playGetRewardAni(conditionId);
						reload(_data);
					}
				}
			});
		}
		
		private void onDestroy()
		{
			// Pairs with the Register call in Awake, using the same notification name and owner.
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ChallengeGetRewardResult", this, null);
		}

		/// <summary>
		/// Also called by the claim result handler to refresh this same cell after a successful
		/// claim.
		/// </summary>
		public void reload(ChallengeConfig data)
		{
			_data = data;
			
			ChallengeConditionConfig conditionData = data.getCurrentConditionData();
			titleLabel.text = conditionData.ShowTitle;
			descNode.SetDesc(conditionData.ShowDesc);

			//status
			if(data.allCompleteAndClaim())
			{
				status.selectedIndex = completed;
			}
			else if(data.canClaim(true))
			{
				status.selectedIndex = claimable;
			}
			else
			{
				status.selectedIndex = none;
			}
			
			//progressBar
			long maxCount = data.getConditionCount();
			long count = data.getUserConditionCount();
			
			// Percent on a 0 to 100 scale, for example 3 of 12 gives 25; the double casts keep the
			// long division from truncating to 0.
			progressBar.value = ((double)count / (double)maxCount) * 100;
			countLabel.text = string.Format("{0}/{1}", count.toMPString(), maxCount.toMPString());
			
			//reward
			ChallengeConditionConfig rewardConditionData = data.getCurrentConditionData();
			_rewardList = rewardConditionData.GetRewardList;
			// The page index equals the reward count, so 0, 1 or 2 rewards select pages 0, 1 or 2.
			rewardCount.selectedIndex = _rewardList.Count;
			
			ObjectIconNode reward1Icon = reward1Node as ObjectIconNode;
			ObjectIconNode reward2Icon = reward2Node as ObjectIconNode;
			// Level badges are hidden on both icons, including a slot that gets no reward below.
			reward1Icon.levelNode.visible = false;
			reward2Icon.levelNode.visible = false;
			if(_rewardList.Count >= 1)
			{
				ObjectConfig rewardObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_rewardList[0].Key);
				// Only these four object types show a count beside the icon; any other type hides
				// the label.
				if(rewardObjectConfig.Type == "resource" || rewardObjectConfig.Type == "food" || rewardObjectConfig.Type == "cowboyPiece" || rewardObjectConfig.Type == "cowboyPackage")
				{
					reward1CountLabel.visible = true;
					reward1CountLabel.text = _rewardList[0].Count.toMPString();
				}
				else
				{
					reward1CountLabel.visible = false;
				}
				
				_reward1Node.Reload(_rewardList[0]);
			}
			// With a single reward, slot 2 is left as it was, and the rewardCount page chosen
			// above decides what is shown.
			if(_rewardList.Count >= 2)
			{
				ObjectConfig rewardObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_rewardList[1].Key);
				if(rewardObjectConfig.Type == "resource" || rewardObjectConfig.Type == "food" || rewardObjectConfig.Type == "cowboyPackage" || rewardObjectConfig.Type == "cowboyPiece")
				{
					reward2CountLabel.visible = true;
					reward2CountLabel.text = _rewardList[1].Count.toMPString();
				}
				else
				{
					reward2CountLabel.visible = false;
				}
				
				_reward2Node.Reload(_rewardList[1]);
			}

			// French titles get font size 65; every other language gets 80.
			if(Common.GetCurrentLanguage() == "fr")
			{
				claimBtn.titleFontSize = 65;
			}
			else
			{
				claimBtn.titleFontSize = 80;
			}
		}
		
		private void claimBtnEvent()
		{
			// Acts as an in-flight guard: while a claim is pending the cell is untouchable, so a
			// second tap sends no second request.
			if(this.touchable == false)
			{
				return;
			}
			
			DataHandler<ChallengeDataHandler>.Instance.getReward(_data.Id);
			
			// Set after the request is sent; the ChallengeGetRewardResult handler sets it back to
			// true.
			this.touchable = false;
		}
		
		private void playGetRewardAni(int conditionId)
		{
			// Rewards are read from the claimed condition, and each of its first two rewards
			// either flies to its matching slot or, for a foreman, opens a popup.
			ChallengeConditionConfig conditionConfig = _data.getConditionData(conditionId);
			if(conditionConfig.GetRewardList.Count >= 1)
			{
				UnityEngine.Vector2 desPos;
				// Target is the top centre of the slot in root coordinates, for example a slot at
				// x 40 with width 100 gives the local point (90, y) before conversion.
				desPos = this.LocalToRoot(new UnityEngine.Vector2(reward1Node.x + reward1Node.width / 2, reward1Node.y), this.root);
				
				ObjectKeyCount reward1 = conditionConfig.GetRewardList[0];
				ObjectConfig reward1Config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(reward1.Key);
				// Foreman rewards skip the fly animation and open GetForemanWindow with the data
				// from GetMaxIdForemanData; nothing opens when that returns null.
				if(reward1Config.Type == "foreman")
				{
					ForemanData fData = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
					if(fData != null)
					{
						GetForemanWindow getForemanWindow = new GetForemanWindow(fData, true);
						SingletonData<PopupManager>.Instance.ShowWindow(getForemanWindow);
					}
				}
				else
				{
					GlobalController.Instance.CollectObjectAnimation(reward1, desPos, UnityEngine.Vector2.one, true);
				}
			}
			
			// Same steps for the second reward, aimed at the second slot.
			if(conditionConfig.GetRewardList.Count >= 2)
			{
				UnityEngine.Vector2 desPos;
				desPos = this.LocalToRoot(new UnityEngine.Vector2(reward2Node.x + reward2Node.width / 2, reward2Node.y), this.root);
				
				ObjectKeyCount reward2 = conditionConfig.GetRewardList[1];
				ObjectConfig reward2Config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(reward2.Key);
				if(reward2Config.Type == "foreman")
				{
					ForemanData fData = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
					if(fData != null)
					{
						GetForemanWindow getForemanWindow = new GetForemanWindow(fData, true);
						SingletonData<PopupManager>.Instance.ShowWindow(getForemanWindow);
					}
				}
				else
				{
					GlobalController.Instance.CollectObjectAnimation(reward2, desPos, UnityEngine.Vector2.one, true);
				}
			}
		}

		public static ChallengeCellNode CreateInstance()
		{
			return (ChallengeCellNode)UIPackage.CreateObject("ChallengeUI", "ChallengeCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			// Indices follow the package layout; children 7 and 10 are not bound to fields.
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			rewardCount = GetControllerAt(1);
			bg = (GGraph)GetChildAt(0);
			descNode = (ChallengeDescNode)GetChildAt(1);
			titleLabel = (GTextField)GetChildAt(2);
			progressBar = (GProgressBar)GetChildAt(3);
			countLabel = (GTextField)GetChildAt(4);
			reward1Node = (GLabel)GetChildAt(5);
			reward1CountLabel = (GTextField)GetChildAt(6);
			reward2Node = (GLabel)GetChildAt(8);
			reward2CountLabel = (GTextField)GetChildAt(9);
			claimBtn = (GButton)GetChildAt(11);
		}
	}
}
