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
            StandIn.Scenes[1] = () => Scene("LogonManager").AddComponent<LogonManager>();
            StandIn.Scenes[2] = () => Scene("CityManager").AddComponent<CityManager>();
            StandIn.Scenes[3] = () => Scene("MazeManager").AddComponent<MazeManager>();
            StandIn.Scenes[4] = Battle;
        }

        /// <summary>Every scene: a canvas and a UI camera, then the object of the scene's manager.</summary>
        static GameObject Scene(string manager)
        {
            new GameObject("Canvas") { tag = ConstPro.SYS_TAG_CANVAS }.AddComponent<Canvas>();
            new GameObject("UICamera") { tag = ConstPro.SYS_TAG_CameraUI }.AddComponent<Camera>();
            return new GameObject(manager);
        }

        /// <summary>Blank prefabs: units, skills and bullets carry a unit box collider; walls are looks only.</summary>
        static Transform[] Prefabs<T>(string name, int count) where T : Component
        {
            Transform[] prefabs = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                GameObject prefab = StandIn.Prefab(name + i);
                if (typeof(T) != typeof(Transform)) prefab.AddComponent<T>();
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
            unitSpawn.m_BattleTra.position = new Vector3(-13, 0, -2);
            GameObject hpBar = StandIn.Placeholder("HpBar");
            hpBar.transform.Find("Fill Area");
            unitSpawn.m_HPbar = hpBar.transform;
            unitSpawn.m_Units = Prefabs<BoxCollider>("Unit", 10);
            foreach (Transform unit in unitSpawn.m_Units)
            {
                AnimatorPlay model = unit.gameObject.AddComponent<AnimatorPlay>();
                model.anim = unit.gameObject.AddComponent<Animator>();
                model.SkinnedMesh = unit.gameObject.AddComponent<SkinnedMeshRenderer>();
            }
            unitSpawn.m_Bullets = Prefabs<BoxCollider>("Bullet", 10);
            unitSpawn.m_Skills = Prefabs<BoxCollider>("Skill", 10);
            unitSpawn.m_Walls = Prefabs<Transform>("Wall", 10);
            spawn.AddComponent<GameObjectEntity>();

            GameObject effect = new GameObject("EffectSpawn");
            EffectSpawnData effectSpawn = effect.AddComponent<EffectSpawnData>();
            effectSpawn.m_Effect_Line = Prefabs<LineRenderer>("EffectLine", 10);
            effectSpawn.m_Effect_Hit = Prefabs<Transform>("EffectHit", 10);
            effect.AddComponent<GameObjectEntity>();

            GameObject trigger = new GameObject("EvenTrigger");
            EvenTriggerData evenTrigger = trigger.AddComponent<EvenTriggerData>();
            trigger.AddComponent<GameObjectEntity>();

            GameObject manager = Scene("BootstrapManager");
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
