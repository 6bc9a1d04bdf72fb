/*
 * Owns the battle's two heroes. preloadUnit creates the self and enemy heroes through Unit.getUnit
 * and links each to the other. The round-phase and replay methods pass each call to every hero in
 * list order, self first. stop drops the references, deletes all units and detaches the node.
 * battleNode must be assigned before preloadUnit.
 */
using System.Collections.Generic;
using FenvoVan;
using UnityEngine;
using UnityEngine.Events;
using Battle;

namespace Battle
{
    public class UnitManager
    {
        /// <summary>
        /// One list per unit category. Only index 0, holding the heroes, exists.
        /// </summary>
        private ExtendList<Unit>[] _units; //0 heros

        public UnitManager()
        {
            _units = new ExtendList<Unit>[1];
            _units[0] = new ExtendList<Unit>(); //heros
        }

        //双方
        public Hero selfHero
        {
            get;
            private set;
        }
        public Hero enemyHero
        {
            get;
            private set;
        }
        public void preloadUnit()
        {
            selfHero = Unit.getUnit(this.battleNode, "Hero", new Dictionary<string, object>() {
				{ "key", Lowercase.Left},{ "type", HeroType.Self },
			}) as Hero;
            _units[0].Add(selfHero);

            enemyHero = Unit.getUnit(this.battleNode, "Hero", new Dictionary<string, object>() {
				{ "key", Lowercase.Right}, {"type", HeroType.Enemy },
			}) as Hero;
            _units[0].Add(enemyHero);

            selfHero.enemyHero = enemyHero;
            enemyHero.enemyHero = selfHero;
        }

        public void stop()
        {
            // The hero references are cleared before deletion so that nothing reaches them
            // afterwards.
            this.selfHero = null;
            this.enemyHero = null;

            deleteAllUnits();
            this.battleNode = null;
        }

        public Unit[] heroes
        {
            get
            {
                // Returns an array copy. Loops below declare the variable as Hero, so each Unit is
                // cast to Hero.
                return _units[0].ToArray;
            }
        }

        public void update(float dt)
        {
            foreach (ExtendList<Unit> list in _units)
            {
                // Loops over a copy so that a unit's update can change the list without breaking
                // the iteration.
                foreach (Unit unit in list.ToArray)
                {
                    unit.update(dt);
                }
            }
        }

        public void deleteAllUnits()
        {
            foreach (ExtendList<Unit> list in _units)
            {
                foreach (Unit unit in list.ToArray)
                {
                    unit.deleteNow();
                }
                list.Clear();
            }
        }

        public void prepareRound(int round, int selfHeroIndex, int enemyHeroIndex)
        {
            foreach(Hero u in heroes)
            {
                u.prepareRound(round, selfHeroIndex, enemyHeroIndex);
            }
        }
        public float prepareDrawGun()
        {
            float maxDistance = 0;
            // Keeps the largest value. For example, 2.5 and 4 give 4. If no hero returns a
            // positive value, the result is 0.
            foreach (Hero u in heroes)
            {
                float v = u.prepareDrawGun();
                var t = v - maxDistance;
                if (t > 0)
                {
                    maxDistance = v;
                }
            }
            return maxDistance;
        }

        public void startRound(int round)
        {
            foreach (Hero u in heroes)
            {
                u.startRound(round);
            }
        }

        public void stopRound()
        {
            foreach (Hero u in heroes)
            {
                u.stopRound();
            }
        }

        public void stopPrepareRound()
        {
            foreach (Hero u in heroes)
            {
                u.stopPrepareRound();
            }
        }

        //提前结束
        public void aheadStopRound(int round)
        {
            foreach(Hero u in heroes)
            {
                u.aheadStopRound(round);
            }
        }
        
        public void startGame()
        {
            foreach(Hero hero in heroes)
            {
                // Every hero starts with the argument false.
                hero.startGame(false);
            }
        }

        //重播
        public void writeBytes(ExtendList<HeroReplayObject> writeObjects)
        {
            // Each hero's skill manager writes into the shared list in hero order. readBytes walks
            // the heroes in the same order when reading.
            foreach(Hero hero in heroes)
            {
                hero.skillManager.writeBytes(writeObjects);
            }
        }
        public void readBytes(ExtendList<HeroReplayObject> readObjects, ReplayState state)
        {
            foreach(Hero hero in heroes)
            {
                hero.skillManager.readBytes(readObjects, state);
            }
        }

        public BattleNode battleNode;
    }
}
