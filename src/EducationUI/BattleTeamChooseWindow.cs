/*
 * Team-selection window shown before a battle. It fills the team slots from the saved preset for
 * the current mode, lists the player's foremen for adding or removing, and compares own power with
 * enemy power. Slot changes are written through BattlePrepareDataHandler, after which RefreshIds
 * rebuilds _inBattleList for the upgrade button. Enemy power comes from local stage data in PVE,
 * Trial and raid modes, while CupRank and League request it and wait for a notification that
 * re-enables the duel button. Each handler registered in OnInit is removed in Dispose.
 */
namespace EducationUI{
	using System.Collections.Generic;
	using UnityEngine;
	using FairyGUI;
	using CommonUI;
	using FairyGUIInteractor;

	using Battle;
	using GameLib;
	using GameLib.NotificationCenter;
	using GameLib.Event;

	// 战斗编队选择窗口
	public class BattleTeamChooseWindow : GotoBattleWindow<BattleTeamChooseNode>
	{
		BaseUISource _uiSource;
			
		CowboyCombatNode _powerLabel;            // 我方战力标签
		CowboyCombatNode _enemyPowerLabel;       // 敌方战力标签
		/// <summary>
		/// Foremen shown in the cowboy list; cowboyListRenderer indexes into it, so numItems is set
		/// from its Count after every reload.
		/// </summary>
		List<ForemanData> _foremanDatas;
		/// <summary>
		/// Unlocked team slot nodes in teamList child order, filled once by reloadBattleTeamList.
		/// selectCowboyEvent indexes it by the position found in _battlePrepareIds.
		/// </summary>
		List<BattlePrepareHeroNode> _topCellNodeList;
		List<int> _battlePrepareIds;			// 战斗预设

		int _enemyId;
		/// <summary>
		/// A positive _logId marks a revenge fight in CupRank and League; otherwise a normal
		/// challenge of _enemyId is sent.
		/// </summary>
		int _logId;
		string _enemyName;
		/// <summary>
		/// Compared with _power by powerCompare. It is zero in CupRank and League until the server
		/// reply arrives.
		/// </summary>
		long _enemyPower;

		// 关卡id
		int _stageId;
		/// <summary>
		/// Used for Trial layer lookups and the Trial enemy label.
		/// </summary>
		int _layerId;

		long _power;					// 本方战力

		/// <summary>
		/// Constructor for rank fights against a named enemy. Team size comes from the mode's
		/// default count.
		/// </summary>
		public BattleTeamChooseWindow (BattleModeType modeType,string enemyName,int enemyId,int logId)
			:base()
		{
			WindowUI ();
			_enemyName = enemyName;
			_enemyId = enemyId;
			_logId = logId;
			currentModeType = modeType;
			battleTeamCount = DataHandler<BattlePrepareDataHandler>.Instance.GetTeamCountByBattleModeType (currentModeType);
		}

		/// <summary>
		/// PVE and raid modes take the team limit from the stage row, and Trial takes it from the
		/// layer row. Any other mode uses the mode default.
		/// </summary>
		public BattleTeamChooseWindow (BattleModeType modeType,int layerId=0,int stageId=0,int raidCount=0)
			:base()
		{
			WindowUI ();
			currentModeType = modeType;
			_layerId = layerId;
			_stageId = stageId;
			if(currentModeType == BattleModeType.PVE)
			{
				PveStageListData pveConfig = DataHandler<PveDataHandler>.Instance.getStageData(_stageId);
				battleTeamCount = pveConfig.TeamLimit;
			}
			else if(currentModeType == BattleModeType.Trial)
			{
				TrialConfig trialConfig = DataHandler<TrialDataHandler>.Instance.getLayerData(layerId);
				battleTeamCount = trialConfig.TeamLimit;
			}
			else if(currentModeType == BattleModeType.Raid1||currentModeType == BattleModeType.Raid2 || currentModeType == BattleModeType.Raid3)
			{
				RaidStageConfig raidConfig = DataHandler<RaidDataHandler>.Instance.getStageData(_stageId);
				battleTeamCount = raidConfig.TeamLimit;
			}
			else
			{
				battleTeamCount = DataHandler<BattlePrepareDataHandler>.Instance.GetTeamCountByBattleModeType (currentModeType);
			}
		}

		/// <summary>
		/// Writes to _power bypass this setter, so OnInit calls reoloadPowerLabel itself after
		/// reloadBattleTeamList has added into the field.
		/// </summary>
		public long power{
			get{ return _power;}
			set{
				_power = value;
				reoloadPowerLabel();
			}
		}

		/// <summary>
		/// Shared by both constructors so that the package is registered before OnInit runs.
		/// </summary>
		void WindowUI()
		{
			_uiSource = new BaseUISource(true, new string[] { "EducationUI"});
			this.AddUISource(_uiSource);
			base.PackageName = "EducationUI";
			base.ResourceName = "BattleTeamChooseNode";
		}

		public override void Dispose ()
		{
			NotificationCenter.Default.RemoveRegister("ForemanDataReloadList", this, null);
			NotificationCenter.Default.RemoveRegister("WeaponDataReloadListNotification", this, null);
			NotificationCenter.Default.RemoveRegister("ArmorDataReloadListNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("UpgradeStarNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("LeagueRankGetEnemyLastBattleInfo", this, null);
			NotificationCenter.Default.RemoveRegister ("CupRankGetEnemyLastBattleInfo", this, null);
			NotificationCenter.Default.RemoveRegister ("FoodDataReloadAll", this, null);
			_uiSource.RemovePackage();
			base.Dispose ();
		}

		protected override void OnInit ()
		{
			// Order matters: the preset ids are read before reloadBattleTeamList, which fills
			// slots from them and sums _power. The label, foreman list and _inBattleList are then
			// built from those results.
			base.OnInit ();

			// 设置战力标签
			_powerLabel = _mainNode.cowboyLabel as CowboyCombatNode;
			_enemyPowerLabel = _mainNode.enemyPowerLabel as CowboyCombatNode;

			_mainNode.cowboyList.SetVirtual();
			_mainNode.cowboyList.itemRenderer = this.cowboyListRenderer;
			_mainNode.cowboyList.onClickItem.Add(this.selectCowboyEvent);

			_mainNode.duleBtn.onClick.Add(this.battleBtnEvent);
			_mainNode.upgradeBtn.onClick.Add (this.showCowboyEvent);
			_mainNode.heroLabel.text =  Common.LocalizedStringForKey ("my cowboys");

			// 显示战斗队伍
			_mainNode.teamList.itemRenderer = TeamListRenderer;
			_mainNode.teamList.onClickItem.Add (TopCellNodeEvent);
		
			_battlePrepareIds = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleForemanIdsByBattleModeType (currentModeType);

			// Reset here because reloadBattleTeamList adds each slot's power to it.
			_power = 0;
			_topCellNodeList = new List<BattlePrepareHeroNode> ();
			// ShowTeamCount slots are created, and TeamListRenderer locks every slot at or above
			// battleTeamCount. Example: ShowTeamCount 5 with battleTeamCount 3 gives usable slots
			// 0 to 2 and locked slots 3 and 4.
			_mainNode.teamList.numItems = DataHandler<BattlePrepareDataHandler>.Instance.ShowTeamCount;
			reloadBattleTeamList ();

			// 显示战力
			reoloadPowerLabel ();

			// 显示战力可用的武将
			ReloadForemanListView();

			// 获取战斗的所有ids
			getInBattleIndex ();
			// CheckCanShowUpgradeBtn reads _inBattleList, so it has to follow getInBattleIndex.
			CheckCanShowUpgradeBtn();

			ReloadTeamNum ();


			reloadModeData ();

			// Foreman, equipment, food and star changes can alter power or upgrade state. The
			// handlers refresh the upgrade flag, the list and the power comparison.
			NotificationCenter.Default.Register ("ForemanDataReloadList", this, (NotificationMessage msg)=>{
				CheckCanShowUpgradeBtn();
				ReloadForemanListView();
				powerCompare ();
				ReloadTeamNum();
			});
			NotificationCenter.Default.Register ("WeaponDataReloadListNotification", this, (NotificationMessage msg)=>{
				CheckCanShowUpgradeBtn();
				powerCompare();
			});
			NotificationCenter.Default.Register ("ArmorDataReloadListNotification", this, (NotificationMessage msg)=>{
				CheckCanShowUpgradeBtn();
				powerCompare();
			});
			NotificationCenter.Default.Register ("FoodDataReloadAll", this, (NotificationMessage msg)=>{
				CheckCanShowUpgradeBtn ();
				powerCompare ();
			});

			NotificationCenter.Default.Register ("UpgradeStarNotification",this,(NotificationMessage msg)=>{
				ReloadForemanListView();
				powerCompare ();
			});

			// Both rank modes share one handler, which reads the enemy power from the battle
			// loading data.
			NotificationCenter.Default.Register ("LeagueRankGetEnemyLastBattleInfo",this,(NotificationMessage msg)=>{
				GetEnemyLastBattleInfoEvent(msg);
			});

			NotificationCenter.Default.Register ("CupRankGetEnemyLastBattleInfo",this,(NotificationMessage msg)=>{
				GetEnemyLastBattleInfoEvent(msg);
			});
		}
			

		/// <summary>
		/// Only a successful reply updates enemy power and makes the duel button touchable again.
		/// On an error code the button stays as reloadModeData left it.
		/// </summary>
		void GetEnemyLastBattleInfoEvent(NotificationMessage msg)
		{
			if (msg != null && this!=null) 
			{
				GameHTTP.HTTPMessage httpMsg = msg.UserInfo as GameHTTP.HTTPMessage;
				if (httpMsg.ErrorCode == ServerErrorCode.NO_ERROR) 
				{
					ReloadWebEnemyPower ();

				} 
			}
		}

		// 设置战斗队伍
		void TeamListRenderer(int index ,GObject obj)
		{
			BattlePrepareHeroNode cell = obj as BattlePrepareHeroNode;
			// Slots below battleTeamCount are loaded from the preset id at the same index. The
			// other slots are shown locked, and reloadBattleTeamList leaves them out of
			// _topCellNodeList.
			if (index < battleTeamCount) 
			{
				int _id = ListConvert.objectValue<int> (_battlePrepareIds, index);
				ForemanData _data = DataHandler<ForemanDataHandler>.Instance.GetCacheData (_id);

				cell.Index = index;
				cell.reload (_data);
				cell.ParentWindow = this;
			} 
			else 
			{
				cell.Index = index;
				cell.ParentWindow = this;
				cell.state.selectedPage = "lock";
			}

		}

		void ReloadForemanListView()
		{
			// Re-read from the handler each time, then numItems is reset so that the virtual list
			// re-renders against the new list.
			_foremanDatas = DataHandler<ForemanDataHandler>.Instance.GetPowerForemans();
			_mainNode.cowboyList.numItems = _foremanDatas.Count;
			ReloadTeamNum ();
		}

		// 刷新对面战力 从网络获取的敌方信息
		void ReloadWebEnemyPower()
		{
			Dictionary<string,object> _dic = DataHandler<BattleDataHandler>.Instance.GetBattleLoadingData();
			// Reads enemyData.allPower from the loading data, with 0 as the default when it cannot
			// be read.
			_enemyPower = DictionaryConvert.longValue<string, object> (DictionaryConvert.dictionaryValue<string,object> (_dic, "enemyData",null), "allPower", 0);

			_enemyPowerLabel.valueLabel.text = _enemyPower.ToString ();
			powerCompare ();
			_mainNode.duleBtn.touchable = true;
		}

		// 刷新队伍的人数
		void ReloadTeamNum()
		{
			string key = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleKeyByModeType (currentModeType);

			int _real = DataHandler<BattlePrepareDataHandler>.Instance.GetTeamRealityCount (key,battleTeamCount);

			// A team below its size is shown in red-orange and a full team in white; with a team
			// size of 3, for example, 2/3 is red and 3/3 is white.
			if (_real < battleTeamCount)
			{
				_mainNode.teamLabel.text = string.Format ( Common.LocalizedStringForKey ("team: [color=#FF431E]{0}[/color]/{1}"),_real,battleTeamCount );
			}
			else 
			{
				_mainNode.teamLabel.text = string.Format ( Common.LocalizedStringForKey("team: [color=#FFFFFF]{0}[/color]/{1}"),_real,battleTeamCount );
			}
		}

		// 检查是否可以显示List上 Show 按钮
		void CheckCanShowUpgradeBtn ()
		{
			// The button is flagged when any in-battle foreman can be upgraded. Otherwise it is
			// flagged when any of them has high equipment or a star upgrade available.
			bool _idsCan = DataHandler<ForemanDataHandler>.Instance.CheckInBattleCanUpgradeList (_inBattleList);

			bool _res = false;
			if (_idsCan) 
			{
				_res = true;
			}
			else 
			{
				bool _hanHighEquip = false;
				bool _hadCanUpgradeStar = false;
				DataHandler<BattlePrepareDataHandler>.Instance.CheckForemanHadHighEquipment (_inBattleList, ref _hanHighEquip,ref _hadCanUpgradeStar);
				if (_hanHighEquip || _hadCanUpgradeStar) 
				{
					_res = true;
				}
			}

			_mainNode.upgradeBtn.clickStatus.selectedPage = _res ? "yes": "no";
		}

		// 获取所有选中的武将id
		protected override void getInBattleIndex ()
		{
			// After the base call, _inBattleList gets the id of each filled slot, in slot order.
			base.getInBattleIndex ();
			foreach (BattlePrepareHeroNode cell in _topCellNodeList) {
				if (cell.ForemanData != null) {
					_inBattleList.Add (cell.ForemanData.Id);
				}
			}
		}

		// 刷新当前队伍的Ids
		private void RefreshIds()
		{
			getInBattleIndex ();
			CheckCanShowUpgradeBtn();
		}

		// 实际上战力显示
		private void reoloadPowerLabel()
		{
			_powerLabel.valueLabel.text = ObjectConvert.toPowerString (_power);
		}

		// 重新计算战力显示
		public void ReloadPowerView()
		{
			// Recomputes power from scratch by summing the filled slots, unlike the incremental
			// changes made in the add and remove events.
			_power = 0;
			foreach (BattlePrepareHeroNode cell in _topCellNodeList) {
				if (cell.ForemanData != null) {
					_power += cell.ForemanData.Power;
				}
			}

			reoloadPowerLabel ();
		}

		// 删除武将Event
		void TopCellNodeEvent(EventContext eventContext)
		{
			// Clicking an empty slot does nothing. Power is reduced and the removal is sent before
			// the node is cleared, because both need the node's ForemanData.
			BattlePrepareHeroNode _heroNode = eventContext.data as BattlePrepareHeroNode;
			if (_heroNode.ForemanData == null) {
				return;
			}

			power -= _heroNode.ForemanData.Power;
			powerCompare ();

			DataHandler<BattlePrepareDataHandler>.Instance.RemoveForeman (currentModeType,_heroNode.ForemanData.Id,_heroNode.Index);
			RefreshIds ();

			_heroNode.reload (null);
			ReloadTeamNum ();

			// Resetting numItems re-renders the cowboy list, so the removed foreman's cell loses
			// its selected state.
			_mainNode.cowboyList.numItems = _foremanDatas.Count;
		}

		// 选项卡牌生成
		void cowboyListRenderer(int index ,GObject obj)
		{
			BattlePrepareCowboyCellNode cell = obj as BattlePrepareCowboyCellNode;
			ForemanData data = _foremanDatas[index];

			// The cell is marked selected when FindIndex finds a team slot holding the same
			// foreman id.
			int indx = _topCellNodeList.FindIndex(
				delegate(BattlePrepareHeroNode heroNode){
					return heroNode.ForemanData != null && heroNode.ForemanData.Id ==data.Id;
				});

			cell.reload(data);
			cell.selectStatus.selectedPage= (indx != IC.NotFound)?"select" : "notSelect";

		}

		// 开始战斗
		void battleBtnEvent()
		{
			// The base gotoBattle receives gotoBattleEvent as its callback.
			gotoBattle (gotoBattleEvent);
		}

		void gotoBattleEvent()
		{
			// Each mode sends its own begin request. Only League checks the returned code, and it
			// shows the settlement alert when the code reports settlement.
			if (currentModeType == BattleModeType.CupRank) 
			{
				if (_logId > 0) {
					// 说明是复仇
					ConfigHandler<CupRankDataHandler>.Instance
					.RevengEvent (_logId, _enemyId);

				} else {
					// 正常请求对战
					ConfigHandler<CupRankDataHandler>.Instance
					.BattleBeginEvent (_enemyId);
				}
			}
			else if (currentModeType == BattleModeType.League) 
			{
				ServerErrorCode _code = ServerErrorCode.NO_ERROR;
				if (_logId > 0) {
					// 说明是复仇
					_code = ConfigHandler<LeagueDataHandler>.Instance
						.RevengEvent (_logId, _enemyId);

				} else {
					// 正常请求对战
					_code = ConfigHandler<LeagueDataHandler>.Instance
						.BattleBeginEvent (_enemyId);
				}

				if (_code == ServerErrorCode.LEAGUE_IS_SETTLEMENT) 
				{
					showLeaguePopupWindow ();
				}

			}
			else if (currentModeType == BattleModeType.PVE) 
			{
				DataHandler<PveDataHandler>.Instance.PveBattleBegin ();
			} 
			else if (currentModeType == BattleModeType.Trial) 
			{
				// Trial stores the team power in its handler before the battle begins.
				DataHandler<TrialDataHandler>.Instance.playerPower = _power;
				DataHandler<TrialDataHandler>.Instance.TrialBattleBegin ();
			}
			else if (currentModeType == BattleModeType.Raid1 
				|| currentModeType == BattleModeType.Raid2 
				|| currentModeType == BattleModeType.Raid3) 
			{
				DataHandler<RaidDataHandler>.Instance.RaidBattleBegin (_stageId);
			}

			// 新手引导步骤
			NotificationCenter.Default.Post("GuideBattleBeginNotification");
		}

		void showLeaguePopupWindow()
		{
			// The alert's action closes all popups and scrolls the battle tab to the League entry.
			SimpleAlertWindow _win = new SimpleAlertWindow (string.Empty,
				                         Common.LocalizedStringForKey ("The league is settlement"),()=>
				{
					SingletonData<PopupManager>.Instance.HideAllWindow();
					BattlePrepareNode _node = EducationNode.educationNode.GetChildByTabPage("battle") as BattlePrepareNode;
					_node.ScrollToCentre(BattleModeType.League);
				}
				);
			
			SingletonData<PopupManager>.Instance.ShowWindow (_win);
		}

		// 选中武将
		void selectCowboyEvent(EventContext e)
		{
			// _inBattleList is refreshed before the click is handled.
			RefreshIds();

			BattlePrepareCowboyCellNode node = e.data as BattlePrepareCowboyCellNode;
			ForemanData _foreamanData = node.foremanData;

			// 选中的数据
			if(node.selectStatus.selectedPage == "select") 
			{
				// 这里是反选
				node.selectStatus.selectedPage = "notSelect";
				// The slot is found by the foreman's position in _battlePrepareIds, and that
				// position indexes _topCellNodeList, so both lists are relied on to share slot
				// order.
				int indx = _battlePrepareIds.FindIndex (
					delegate(int obj) {
						return obj == _foreamanData.Id;
					}
				);
				BattlePrepareHeroNode _heroNode = _topCellNodeList [indx] as BattlePrepareHeroNode;

				power -= _heroNode.ForemanData.Power;
				powerCompare ();
				DataHandler<BattlePrepareDataHandler>.Instance.RemoveForeman (currentModeType,_heroNode.ForemanData.Id,indx);
				RefreshIds ();
				// 更新空队伍
				_heroNode.reload (null);

				ReloadTeamNum ();
			} 
			else 
			{
				// 未选中 -- 需要加入数据
				int indx = 0;
				// Adding fills the first empty slot among the first battleTeamCount slots. When
				// all of them are full, nothing changes and the cell stays unselected. Example:
				// slots A, empty, B with a team of 3 put the foreman in slot 1.
				foreach (BattlePrepareHeroNode cell in _topCellNodeList) 
				{
					if (indx >= battleTeamCount)
						break;
					// 找到空位置
					if (cell.ForemanData == null) 
					{
						node.selectStatus.selectedPage = "select";
						cell.reload (node.foremanData);
						power += cell.ForemanData.Power;

						powerCompare ();
						DataHandler<BattlePrepareDataHandler>.Instance.AddForeman (currentModeType,cell.ForemanData.Id, cell.Index);
						ReloadTeamNum ();
						RefreshIds ();
						break;
					}
					indx++;
				}
				ReloadTeamNum ();
			}

		}

		void showCowboyEvent()
		{
			RefreshIds ();

			// The upgrade window is given the just-refreshed _inBattleList.
			BattleUpgradeWindow _win = new BattleUpgradeWindow (_inBattleList);
			SingletonData<PopupManager>.Instance.ShowWindow (_win);
		}

		// 战力比较显示
		void powerCompare()
		{
			// Equal power counts as enough. With enemy power 0, as in CupRank and League before
			// the reply, any team shows enough.
			if (_power >= _enemyPower) {
				_powerLabel.status.selectedPage = "enough";
			} else {
				_powerLabel.status.selectedPage = "notEnough";
			}
		}

		// 根据本地Prefab刷新阵容
		private void reloadBattleTeamList()
		{
			// Relies on the teamList children that were created when OnInit set numItems.
			GObject[] cells = _mainNode.teamList.GetChildren ();

			// 获取本地拥有的武将信息
			_foremanDatas = DataHandler<ForemanDataHandler>.Instance.GetPowerForemans();

			bool _changeData = false;

			foreach (GObject obj in cells) 
			{
				BattlePrepareHeroNode node = obj as BattlePrepareHeroNode;
				// Each unlocked slot is collected. An empty one is auto-filled with the first
				// foreman in the power list whose id is not in the preset. The preset is re-read
				// after each add so that the next empty slot skips that foreman.
				if (node.state.selectedPage != "lock") 
				{
					_topCellNodeList.Add (node);
					if (node.ForemanData == null) {
						foreach (ForemanData data in _foremanDatas) {
							if (!_battlePrepareIds.Contains (data.Id)) {
								_changeData = true;
								DataHandler<BattlePrepareDataHandler>.Instance.AddForeman (currentModeType,data.Id, node.Index,false);
								node.reload (data);
								_battlePrepareIds = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleForemanIdsByBattleModeType (currentModeType);
								break;
							}
						}
					}

					if (node.ForemanData != null) {
						// Power is summed for every filled unlocked slot, whether it was
						// pre-filled or auto-filled.
						_power += node.ForemanData.Power;
					}
				}
			}

			// Auto-filled adds pass false. The batch is handed to CheckCanUploadBattlePrepareData
			// once after the loop, then the ids are read again.
			if (_changeData) 
			{
				string key = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleKeyByModeType (currentModeType);
				DataHandler<BattlePrepareDataHandler>.Instance.CheckCanUploadBattlePrepareData (key,false);
				_battlePrepareIds = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleForemanIdsByBattleModeType (currentModeType);
			}
		}

		void reloadModeData()
		{
			DataHandler<BattleDataHandler>.Instance.BattleInitData ();
			// Enabled by default. CupRank and League turn it off below until the enemy info reply
			// arrives.
			_mainNode.duleBtn.touchable = true;

			// 设置敌方信息
			if (currentModeType == BattleModeType.PVE) 
			{
				// 当前的关卡id
				int stageId = DataHandler<PveDataHandler>.Instance.PveUserData.StageId;
				// 场景的地图及关卡任务名称

				Dictionary<string,object> _enemyInfo = DataHandler<PveDataHandler>.Instance.getBattleStageInfo (stageId);
				string _stageName = DataHandler<PveDataHandler>.Instance.getStageData(stageId).Name;

				// 敌方的战力
				Dictionary<string, object> _enemyDic = ObjectConvert.toDictionary (_enemyInfo ["enemyData"]);
				_enemyPower = ObjectConvert.toLong (_enemyDic ["allPower"]);

				string enemyName=Common.LocalizedStringForKey("{0} enemys");
				// 设置文字
				_mainNode.enemyLabel.text = string.Format (enemyName,Common.LocalizedStringForKey(_stageName));
				_enemyPowerLabel.valueLabel.text = _enemyPower.ToString ();
				powerCompare ();

				ReloadTeamNum ();

			} 
			else if (currentModeType == BattleModeType.Trial) 
			{
				// 试炼场的关卡
				Dictionary<string,object> _enemyInfo = DataHandler<TrialDataHandler>.Instance.getBattleTrialInfo(_layerId);

				// 敌方的战力
				Dictionary<string, object>  _enemyDic = ObjectConvert.toDictionary (_enemyInfo["enemyData"]);
				_enemyPower = ObjectConvert.toLong (_enemyDic ["allPower"]);

				string enemyName=Common.LocalizedStringForKey("level{0} enemys");
				// 设置文字
				_mainNode.enemyLabel.text = string.Format (enemyName,_layerId);
				_enemyPowerLabel.valueLabel.text = _enemyPower.ToString ();
				powerCompare ();

				ReloadTeamNum ();

			} 
			else if (currentModeType == BattleModeType.CupRank) 
			{
				// 敌方的战力
				_enemyPower = 0;
				// No power is shown until GetEnemyLastBattleInfoEvent handles the reply through
				// the notification registered in OnInit.
				_enemyPowerLabel.valueLabel.text = string.Empty;

				// 设置文字
				_mainNode.enemyLabel.text = _enemyName;

				_mainNode.duleBtn.touchable = false;

				// 内部会发送消息监听
				ConfigHandler<CupRankDataHandler>.Instance
					.GetEnemyLastBattleInfo (_enemyId, _logId);
			}

			else if(currentModeType == BattleModeType.League)
			{
				// 敌方的战力
				_enemyPower = 0;
				_enemyPowerLabel.valueLabel.text = string.Empty;

				// 设置文字
				_mainNode.enemyLabel.text = _enemyName;

				ConfigHandler<LeagueDataHandler>.Instance.GetEnemyLastBattleInfo(_enemyId,_logId);

				_mainNode.duleBtn.touchable=false;
			}

			else if (currentModeType == BattleModeType.Raid1 
				|| currentModeType == BattleModeType.Raid2 
				|| currentModeType == BattleModeType.Raid3) 
			{
				Dictionary<string,object> _enemyInfo = DataHandler<RaidDataHandler>.Instance.getBattleStageInfo(_stageId);

				Dictionary<string, object>  _enemyDic = ObjectConvert.toDictionary (_enemyInfo["enemyData"]);
				_enemyPower = ObjectConvert.toLong(_enemyDic ["allPower"]);

				RaidStageConfig raidRow = DataHandler<RaidDataHandler>.Instance.getStageData(_stageId);
				string _lanTemp = Common.LocalizedStringForKey("enemys");
				// Raid labels join the localized stage tag and the localized word for enemies with
				// a space.
				_mainNode.enemyLabel.text = string.Format ("{0} {1}",Common.LocalizedStringForKey(raidRow.StageTag),_lanTemp);
				_enemyPowerLabel.valueLabel.text = _enemyPower.ToString ();
				powerCompare ();

				ReloadTeamNum ();
			}
		}
	}
}
