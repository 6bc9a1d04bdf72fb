/*
 * Keeps the product icons drawn on a MantoActivateNode in step with a MantoAnimationData, in gold
 * or ore mode as its goldMining flag selects. Each Update method refreshes the data; the matching
 * Reload method then adds a pooled ProductNode for each visible entry without one and returns the
 * nodes of hidden entries to the pool. With animation on, new products also drop from startPos on
 * short-lived nodes that are kept outside _productNodes and pooled when the drop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace EducationUI
{
	public class MantoProductLineManager
	{
		public MantoActivateNode root { get; set; }
		/// <summary>
		/// Also the cached total that the gold path compares against to skip unchanged updates.
		/// </summary>
		public long totalProductCount; //产出oreCount的总和
		public MantoAnimationData animationData;
		/// <summary>
		/// Tracks only persistent nodes; drop-only nodes are never added here.
		/// </summary>
		private ExtendList<ProductNode> _productNodes;
		public int productAnimationCount = 1;

		public static Vector2 startPos = new Vector2(1400, 300);

		public MantoProductLineManager()
		{
			_productNodes = new ExtendList<ProductNode>();
		}

		private void ReloadGoldProduct(bool animated)
		{
			if (totalProductCount == animationData.totalProductCount)
			{
				//只要总量没发生变化就不需要检测
				return;
			}

			totalProductCount = animationData.totalProductCount;

			ProductAnimationData lastAddProductAniData = null;
			if (animated)
			{
				lastAddProductAniData = animationData.ReloadGoldNewProduct();
			}
			else
			{
				lastAddProductAniData = animationData.ReloadGoldAvgProduct();
			}
			
			ProductAnimationData[] goldProducts = animationData.productAniDatas.ToArray;

			for (int i = 0; i < goldProducts.Length; i++)
			{
				var productAniData = goldProducts[i];
				var node = _productNodes.Find(x => x.productAniData == productAniData);
				if (productAniData.visible && node == null)
				{
					AddProductNode(productAniData);
				}
				else if (!productAniData.visible && node != null)
				{
					RemoveProductNode(node);
				}
			}

			if(lastAddProductAniData != null && lastAddProductAniData.visible && animated)
			{
				//把最新的那个食物播放上坠的动画
				ProductNode node = _productNodes.Find(x => x.productAniData == lastAddProductAniData);
				// An activated entry drops on a separate temporary node that is pooled afterwards.
				// Otherwise the tracked node itself drops and then starts its own animation.
				if (lastAddProductAniData.activated)
				{
					ProductNode animatedNode = CreateProductNode(lastAddProductAniData, true);
					animatedNode.PlayDropAnimation(startPos, lastAddProductAniData.pos, () =>
					{
						RemoveAnimeProductNode(animatedNode);
					});
				}
				else
				{
					node.PlayDropAnimation(startPos, lastAddProductAniData.pos,
						() => { node.PlayAnimation(); });
				}
			}
		}
		//调用本方法，是已经确保了，产量不为零无需隐藏的了
		private void ReloadOreProduct(bool animated)
		{
			// Unlike the gold path, this reloads on every call, with no check against the cached
			// total.
			totalProductCount = animationData.totalProductCount;
			
			if (animated)
			{
				animationData.ReloadNewProduct(productAnimationCount);
			}
			else
			{
				animationData.ReloadAvgProduct();
			}
			
			ProductAnimationData[] oreProducts = animationData.productAniDatas.ToArray;

			for (int i = 0; i < oreProducts.Length; i++)
			{
				var productAniData = oreProducts[i];
				var node = _productNodes.Find(x => x.productAniData == productAniData);
				if (productAniData.visible && node == null)
				{
					node = AddProductNode(productAniData);
					
					//防止掉落期间用户打开详情页，导致产量和实际动画数量不符
					if (animated && animationData.newProductAniDatas.Contains(node.productAniData))
					{
						node.PlayDropAnimation(startPos, node.productAniData.pos, () => {
							node.PlayAnimation();
						});
						animationData.newProductAniDatas.Remove(node.productAniData);
					}
				}
				else if (!productAniData.visible && node != null)
				{
					RemoveProductNode(node);
				}
			}
			
			// Entries still in newProductAniDatas were not newly added above, so each one drops on
			// a temporary node beneath impact. These entries stay in the list.
			if(animated)
			{
				foreach (ProductAnimationData productAniData in animationData.newProductAniDatas.ToArray())
				{
					ProductNode node = CreateProductNode(productAniData, true);
					node.PlayDropAnimation(startPos, productAniData.pos, () =>
					{
						RemoveAnimeProductNode(node);
					});
				}
			}
		}


		public void UpdateOreProduct(bool animated = true)
		{
			if (animationData == null)
			{
				return;
			}

			// Ore updates do nothing in gold mode, and UpdateGoldProduct does the reverse.
			if (animationData.goldMining)
			{
				return;
			}

			animationData.ReloadProduct(); 
			
			// A zero total leaves the existing nodes untouched.
			if (animationData.totalProductCount == 0)
			{
				return;
			}
			
			ReloadOreProduct(animated);
		}

		public void UpdateGoldProduct(bool animated = true)
		{
			if (animationData == null)
			{
				return;
			}

			if (!animationData.goldMining)
			{
				return;
			}
			
			animationData.ReloadProduct(); 
			
			if (animationData.totalProductCount == 0)
			{
				return;
			}
			
			ReloadGoldProduct(animated);
		}

		public void CleanGoldProductCount(int collectCount = 0)
		{
		}

		/// <summary>
		/// Zeroes each tracked entry's count, then pools its node. totalProductCount is reset so
		/// the next gold update passes the unchanged-total check.
		/// </summary>
		public void CleanProductNode()
		{
			foreach (var productNode in _productNodes.ToArray)
			{
				if (productNode.productAniData != null)
				{
					productNode.productAniData.count = 0;
				}

				productNode.productAniData = null;
				root.RemoveChild(productNode);
				root.ReturnToPool(productNode);
			}

			_productNodes.Clear();
			
			totalProductCount = 0;
		}

		private void RemoveProductNode(ProductNode node)
		{
			node.productAniData = null;
			root.RemoveChild(node);
			root.ReturnToPool(node);
			_productNodes.Remove(node);
		}

		/// <summary>
		/// 生成的食物动画之上的食物(保证食物动画始终在上方显示 不被遮挡) 
		/// </summary>
		private ProductNode CreateProductNode(ProductAnimationData productAniData, bool insertBottom = false)
		{
			ProductNode cell = root.GetFromPool("ui://i5c3g3lsrd6fa5") as ProductNode;
			
			// Inserting at impact's index moves impact up one place, so the node draws just
			// beneath it. Otherwise the node goes on top of all children.
			if (insertBottom)
			{
				root.AddChildAt(cell, root.GetChildIndex(root.impact));
			}
			else
			{
				root.AddChild(cell);
			}
			
			cell.productAniData = productAniData;
			cell.objectData = animationData.productObjectData;
			return cell;
		}

		/// <summary>
		/// 生成的食物动画之上的食物(保证食物动画始终在上方显示 不被遮挡)
		/// </summary>
		private ProductNode AddProductNode(ProductAnimationData productAniData, bool insertBottom = false)
		{
			ProductNode productNode = CreateProductNode(productAniData, insertBottom);
			_productNodes.Add(productNode);
			return productNode;
		}

		/// <summary>
		/// Like RemoveProductNode, but leaves _productNodes alone, for drop-only nodes that were
		/// never tracked.
		/// </summary>
		private void RemoveAnimeProductNode(ProductNode node)
		{
			node.productAniData = null;
			root.RemoveChild(node);
			root.ReturnToPool(node);
		}
	}
}
