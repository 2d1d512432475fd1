/*
 * Plain data for one resource spawner to create: global id, prefab name, integer resource type,
 * two mining flags, minimum and maximum mined amounts, amount, and float position and rotation
 * components.
 */
namespace Assets.Scripts.Multiplayer.JsonMessages.InternalData
{
    public class ResourceSpawnerCreateCommand
    {
        public int GlobalItemId;
        public string PrefabName;
        public int ResourceType;
        public bool StepMining;
        public bool SelfDestroyWhenEmpty;
        public int MaxMinedAmount;
        public int MinMinedAmount;
        public int Amount;
        public float PosX;
        public float PosY;
        public float PosZ;
        public float RotX;
        public float RotY;
        public float RotZ;
    }
}
