/*
 * An empty plain class with only a parameterless constructor.
 */
using FairyGUI;
using GameLib;
using play.collection;
using play.game;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Serialization;

namespace ShareUI {
    public class ShareNode {
        public ShareNode() {

        }
    }
}
