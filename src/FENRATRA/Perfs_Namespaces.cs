// Perfs_FENRATRA.cs imports these namespaces but takes nothing from them.
namespace PropertyData
{
}
namespace CWF.DataDefine
{
}
