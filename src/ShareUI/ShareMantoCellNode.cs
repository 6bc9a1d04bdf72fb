/*
 * A plain class with no state, whose reload method takes a MantoData and has an empty body.
 */
using FairyGUI;
using GameLib;
using GameLib.NotificationCenter;
using play.collection;
using play.game;
using play.game.config;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Serialization;

namespace ShareUI {
    public class ShareMantoCellNode {
        public ShareMantoCellNode() {
        }

        public void reload(MantoData mantoData) {

        }
    }
}
