namespace Assets.Game_08
{
}

namespace Assets.Game_10
{
}
