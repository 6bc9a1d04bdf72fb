/*
 * Replay battle rule that records each battle into battleOutput.ReplayString and can feed a
 * recorded battle back into the unit manager. start splits the input replay string on ';' into
 * _recordStrings. startGame decodes the last entry when the replay state asks for playback, and
 * stopGame encodes the unit manager's replay objects as one Base64 string. changeReplayState
 * cycles the state and restarts the battle, so the new state takes effect in startGame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using GameLib.NotificationCenter;

namespace Battle
{
    /// <summary>
    /// 战斗回放数据
    /// </summary>
    public class HeroReplayObject
    {
        /// <summary>
        /// One replay record: a type tag and its payload bytes.
        /// </summary>
        public int type;
        public byte[] bytes;
    }

    /// <summary>
    /// 回放战斗规则
    /// </summary>
    public class ReplayRule : Rule
    {
        #region control
        List<string> _recordStrings;
        public ReplayRule(Dictionary<string, object> parameters) : base(parameters)
        { }

        public override void start()
        {
            base.start();
            _recordStrings = new List<string>();
            var strings = battleData.battleInput.ReplayString;
            if (strings != null)
            {
                var list = strings.Split(';');
                foreach (var item in list)
                {
                    _recordStrings.Add(item);
                }
            }
            Common.Log("start.recordStrings.count:" + _recordStrings.Count);
        }
        public override void startGame()
        {
            base.startGame();
            readBytes();
        }
        public override void stopGame()
        {
            writeBytes();
            base.stopGame();
        }
        /// <summary>
        /// Steps to the next enum value (an enum's GetHashCode is its underlying value) and wraps
        /// past RecordAndReplay to RecordOnly. With no recordings, both replay states fall back to
        /// RecordOnly. The battle restarts only when the state actually changes.
        /// </summary>
        public override void changeReplayState()
        {
            var state = battleData.replayState;
            var result = (ReplayState)(state.GetHashCode() + 1);
            if (result > ReplayState.RecordAndReplay)
            {
                result = ReplayState.RecordOnly;
            }

            if (_recordStrings.Count == 0)
            {
                if (result == ReplayState.ReplayOnly ||
                    result == ReplayState.RecordAndReplay)
                {
                    result = ReplayState.RecordOnly;
                }
            }

            if (result == state)
            {
                return;
            }
            battleData.replayState = result;
            battleNode.restartGame();
        }
        #endregion

        #region write
        /// <summary>
        /// Layout: one byte for the record count, then for each record a type byte, an Int32
        /// payload length and the payload; the whole buffer becomes Base64. Clearing _recordStrings
        /// first leaves a single entry, so the output string is that entry with no ';'.
        /// </summary>
        private void writeBytes()
        {
            var replayObjects = new ExtendList<HeroReplayObject>();
            unitMgr.writeBytes(replayObjects);
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(replayObjects.Count.toProByte());
            foreach (var protocol in replayObjects)
            {
                writer.Write(protocol.type.toProByte());
                writer.Write(protocol.bytes.Length);
                writer.Write(protocol.bytes);
            }
            System.Text.Encoding encode = System.Text.Encoding.UTF8;
            string _recordString = Convert.ToBase64String(stream.ToArray());
            _recordStrings.Clear();
            _recordStrings.Add(_recordString);
            string recordStrings = string.Empty;
            for (int i = 0; i < _recordStrings.Count; i++)
            {
                recordStrings += _recordStrings[i];
                if (i == _recordStrings.Count - 1)
                {
                    break;
                }
                recordStrings += ";";
            }
            battleData.battleOutput.ReplayString = recordStrings;
            writer.Close();
            stream.Close();
            Common.Log("writeBytes:" + recordStrings);
            Common.Log("writeBytes length:" + recordStrings.Length);
        }
        #endregion

        #region read
        /// <summary>
        /// Reads the layout writeBytes produces. ReplayOnly and RecordAndReplay both play back the
        /// most recent recording, and unitMgr.readBytes receives the decoded records together with
        /// the state.
        /// </summary>
        private void readBytes()
        {
            string recordString = string.Empty;
            ReplayState state = battleData.replayState;
            if (state == ReplayState.ReplayOnly)
            {
                recordString = _recordStrings[_recordStrings.Count - 1];
            }
            else if (state == ReplayState.RecordAndReplay)
            {
                recordString = _recordStrings[_recordStrings.Count - 1];
            }
            else
            {
                return;
            }
            Common.Log("readBytes:" + recordString);
            Common.Log("readBytes length:" + recordString.Length);
            System.Text.Encoding encode = System.Text.Encoding.UTF8;
            byte[] buffer = Convert.FromBase64String(recordString);
            var replayObjects = new ExtendList<HeroReplayObject>();
            var stream = new MemoryStream(buffer);
            var reader = new BinaryReader(stream);
            var length = reader.ReadByte().toProInt();
            for (int i = 0; i < length; i++)
            {
                var replayObject = new HeroReplayObject();
                replayObject.type = reader.ReadByte().toProInt();
                var count = reader.ReadInt32();
                replayObject.bytes = reader.ReadBytes(count);
                replayObjects.Add(replayObject);
            }
            unitMgr.readBytes(replayObjects, state);
            reader.Close();
            stream.Close();
        }
        #endregion
    }
}
