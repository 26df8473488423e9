// The player's scene table, standing in for the scene files: which root objects each scene holds.
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using WELRINOR;

namespace Player
{
    public static class Scenes
    {
        public static void Register()
        {
            StandIn.Scenes[0] = () => new GameObject("GameStart").AddComponent<GameStart>();
            StandIn.Scenes[1] = () => Scene<LogonManager>();
            StandIn.Scenes[2] = () => Scene<CityManager>();
            StandIn.Scenes[3] = () => Scene<MazeManager>();
            StandIn.Scenes[4] = Battle;
        }

        /// <summary>Every scene: a canvas and a UI camera, then the scene's manager.</summary>
        static T Scene<T>() where T : Component
        {
            new GameObject("Canvas") { tag = ConstPro.SYS_TAG_CANVAS }.AddComponent<Canvas>();
            new GameObject("UICamera") { tag = ConstPro.SYS_TAG_CameraUI }.AddComponent<Camera>();
            GameObject manager = new GameObject(typeof(T).Name);
            return typeof(T) == typeof(Transform) ? (T)(Component)manager.transform : manager.AddComponent<T>();
        }

        static Transform[] Prefabs(string name, int count)
        {
            Transform[] prefabs = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                GameObject prefab = StandIn.Placeholder(name + i);
                prefab.AddComponent<BoxCollider>();
                prefabs[i] = prefab.transform;
            }
            return prefabs;
        }

        static void Battle()
        {
            GameObject camera = new GameObject("MainCamera") { tag = ConstPro.SYS_TAG_CameraBattle };
            camera.AddComponent<Camera>();
            ShakeCameraData shake = camera.AddComponent<ShakeCameraData>();
            camera.AddComponent<CameraBattle>();
            camera.AddComponent<GameObjectEntity>();

            GameObject spawn = new GameObject("UnitSpawn");
            UnitSpawnData unitSpawn = spawn.AddComponent<UnitSpawnData>();
            unitSpawn.m_BattleTra = new GameObject("Battle").transform;
            unitSpawn.m_HPbar = StandIn.Placeholder("HpBar").transform;
            unitSpawn.m_Units = Prefabs("Unit", 10);
            unitSpawn.m_Bullets = Prefabs("Bullet", 10);
            unitSpawn.m_Skills = Prefabs("Skill", 10);
            unitSpawn.m_Walls = Prefabs("Wall", 10);
            spawn.AddComponent<GameObjectEntity>();

            GameObject effect = new GameObject("EffectSpawn");
            EffectSpawnData effectSpawn = effect.AddComponent<EffectSpawnData>();
            effectSpawn.m_Effect_Line = Prefabs("EffectLine", 10);
            effectSpawn.m_Effect_Hit = Prefabs("EffectHit", 10);
            effect.AddComponent<GameObjectEntity>();

            GameObject trigger = new GameObject("EvenTrigger");
            EvenTriggerData evenTrigger = trigger.AddComponent<EvenTriggerData>();
            trigger.AddComponent<GameObjectEntity>();

            GameObject manager = Scene<Transform>().gameObject;
            manager.name = "BootstrapManager";
            manager.SetActive(false);
            BootstrapManager bootstrap = manager.AddComponent<BootstrapManager>();
            bootstrap.UnitSpawnData = unitSpawn;
            bootstrap.EffectSpawnData = effectSpawn;
            bootstrap.EvenTriggerData = evenTrigger;
            bootstrap.ShakeCameraData = shake;
            manager.SetActive(true);
        }
    }
}
