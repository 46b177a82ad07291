// PlayerRole_FENRATRA.cs and PlayerRecord_FENRATRA.cs import this namespace but take nothing from it.
namespace CAV2
{
}
