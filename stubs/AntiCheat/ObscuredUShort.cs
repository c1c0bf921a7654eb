// Stand-in for the Anti-Cheat Toolkit's ObscuredUShort: it holds the value plainly.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredUShort
    {
        ushort value;

        public static implicit operator ObscuredUShort(ushort value) => new ObscuredUShort { value = value };
        public static implicit operator ushort(ObscuredUShort obscured) => obscured.value;

        public override string ToString() => value.ToString();
    }
}
