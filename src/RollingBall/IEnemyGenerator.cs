/*
 * Contract for types that place enemies using a SegmentInfo.
 */
namespace RollingBall
{
    interface IEnemyGenerator
    {
        void GenerateEnemies(SegmentInfo info);
    }
}
