/*
 * Adds binary reading and writing through BReader and BWriter on top of IParse's string form.
 */
namespace RALDATIA
{
    public interface ISecure : IParse
    {
        void FromBinary(BReader b);
        void ToBinary(BWriter b);
    }
}
