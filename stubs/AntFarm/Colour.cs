/*
 * Stand-in for AntFarm.Kernel.Types.Colour, which is not served: the colour a layer's data set and
 * objects get, made from an Eto colour.
 */
using AntFarm.API;

namespace AntFarm.Kernel.Types.Colour
{
    public class AFColour
    {
        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public AFColour(Eto.Drawing.Color colour)
        {
            A = (byte)colour.Ab;
            R = (byte)colour.Rb;
            G = (byte)colour.Gb;
            B = (byte)colour.Bb;
        }

        public APIColour ToAPIColour() => new APIColour(A, R, G, B);
    }
}
