//工程 Assets/Scripts/Data 目录的命名空间（GamePanel、UnderframePanel 引用，不用其中的类型）
namespace Assets.Scripts.Data
{
}
