/*
 * Supplies static lookup tables that map integer projection keys to projection name strings: one
 * broad table and one small table for GeoTIFF data. Each property getter builds and fills a fresh
 * Dictionary on every access, so callers that look up often should keep the returned instance. The
 * class itself holds no state.
 */
using OSGeo.OGR;
using OSGeo.OSR;


using System.Collections.Generic;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino;
using Eto.Drawing;
using AntFarm.API;

namespace AntFarmUD.Kernel
{
    public class Projections
    {
        #region Properties

        /// <summary>
        /// Keys are the dictionary keys and names are the values, so finding a key from a name
        /// means scanning the values. An unknown key used with the indexer throws
        /// KeyNotFoundException; TryGetValue looks up without throwing.
        /// </summary>
        public static Dictionary<int, string> WellKnownProjections
        {
            get
            {
                // Dictionary.Add throws ArgumentException on a duplicate key, so each key may be
                // listed only once or every read of this property fails.
                var wkps = new Dictionary<int, string>();
                // Names use underscores in place of spaces, and every key in this table lies
                // between 43001 and 43147.
                wkps.Add(43087, "Adams_Square_II");
                wkps.Add(43043, "Aitoff");
                wkps.Add(43007, "Albers");
                wkps.Add(43083, "Aspect_Adaptive_Cylindrical");
                wkps.Add(43032, "Azimuthal_Equidistant");
                // Each _Auxiliary_Sphere name has a key exactly 100 above its base projection,
                // e.g. Azimuthal_Equidistant 43032 and Azimuthal_Equidistant_Auxiliary_Sphere
                // 43132; the same holds for Mercator 43004 and 43104.
                wkps.Add(43132, "Azimuthal_Equidistant_Auxiliary_Sphere");
                wkps.Add(43017, "Behrmann");
                wkps.Add(43060, "Berghaus_Star");
                wkps.Add(43024, "Bonne");
                wkps.Add(43028, "Cassini");
                wkps.Add(43080, "Compact_Miller");
                wkps.Add(43046, "Craster_Parabolic");
                wkps.Add(43055, "Cube");
                wkps.Add(43034, "Cylindrical_Equal_Area");
                wkps.Add(43038, "Double_Stereographic");
                wkps.Add(43073, "Eckert_Greifendorff");
                wkps.Add(43015, "Eckert_I");
                wkps.Add(43014, "Eckert_II");
                wkps.Add(43013, "Eckert_III");
                wkps.Add(43012, "Eckert_IV");
                wkps.Add(43112, "Eckert_IV_Auxiliary_Sphere");
                wkps.Add(43011, "Eckert_V");
                wkps.Add(43010, "Eckert_VI");
                wkps.Add(43110, "Eckert_VI_Auxiliary_Sphere");
                wkps.Add(43085, "Equal_Earth");
                wkps.Add(43027, "Equidistant_Conic");
                wkps.Add(43002, "Equidistant_Cylindrical");
                wkps.Add(43102, "Equidistant_Cylindrical_Auxiliary_Sphere");
                // Not every variant follows the plus-100 pattern:
                // Equidistant_Cylindrical_Ellipsoidal is 43061, unrelated to
                // Equidistant_Cylindrical at 43002.
                wkps.Add(43061, "Equidistant_Cylindrical_Ellipsoidal");
                wkps.Add(43045, "Flat_Polar_Quartic");
                wkps.Add(43052, "Fuller");
                wkps.Add(43016, "Gall_Stereographic");
                wkps.Add(43005, "Gauss_Kruger");
                wkps.Add(43084, "Geostationary_Satellite");
                wkps.Add(43047, "Gnomonic");
                wkps.Add(43147, "Gnomonic_Auxiliary_Sphere");
                wkps.Add(43065, "Gnomonic_Ellipsoidal");
                wkps.Add(43059, "Goode_Homolosine");
                wkps.Add(43044, "Hammer_Aitoff");
                wkps.Add(43071, "Hammer_Ellipsoidal");
                wkps.Add(43037, "Hotine_Oblique_Mercator_Azimuth_Center");
                wkps.Add(43036, "Hotine_Oblique_Mercator_Azimuth_Natural_Origin");
                wkps.Add(43035, "Hotine_Oblique_Mercator_Two_Point_Center");
                wkps.Add(43025, "Hotine_Oblique_Mercator_Two_Point_Natural_Origin");
                wkps.Add(43064, "IGAC_Plano_Cartesiano");
                wkps.Add(43039, "Krovak");
                wkps.Add(43063, "Laborde_Oblique_Mercator");
                wkps.Add(43033, "Lambert_Azimuthal_Equal_Area");
                wkps.Add(43133, "Lambert_Azimuthal_Equal_Area_Auxiliary_Sphere");
                wkps.Add(43020, "Lambert_Conformal_Conic");
                // Lambert_Conformal_Conic and its _1SP and _2SP forms are three separate keys,
                // 43020, 43091 and 43092, so a search by name must match the whole string.
                wkps.Add(43091, "Lambert_Conformal_Conic_1SP");
                wkps.Add(43092, "Lambert_Conformal_Conic_2SP");
                wkps.Add(43058, "Local");
                wkps.Add(43023, "Loximuthal");
                wkps.Add(43004, "Mercator");
                wkps.Add(43104, "Mercator_Auxiliary_Sphere");
                wkps.Add(43069, "Mercator_Variant_A");
                wkps.Add(43070, "Mercator_Variant_C");
                wkps.Add(43003, "Miller_Cylindrical");
                wkps.Add(43103, "Miller_Cylindrical_Auxiliary_Sphere");
                wkps.Add(43009, "Mollweide");
                wkps.Add(43109, "Mollweide_Auxiliary_Sphere");
                wkps.Add(43077, "Natural_Earth");
                wkps.Add(43078, "Natural_Earth_II");
                wkps.Add(43040, "New_Zealand_Map_Grid");
                wkps.Add(43062, "Ney_Modified_Conic");
                wkps.Add(43041, "Orthographic");
                wkps.Add(43141, "Orthographic_Auxiliary_Sphere");
                wkps.Add(43079, "Patterson");
                wkps.Add(43090, "Perspective_Cylindrical");
                wkps.Add(43086, "Peirce_Quincuncial");
                wkps.Add(43001, "Plate_Carree");
                wkps.Add(43066, "Polar_Stereographic_Variant_A");
                wkps.Add(43067, "Polar_Stereographic_Variant_B");
                wkps.Add(43068, "Polar_Stereographic_Variant_C");
                wkps.Add(43021, "Polyconic");
                wkps.Add(43022, "Quartic_Authalic");
                wkps.Add(43072, "Quartic_Authalic_Ellipsoidal");
                wkps.Add(43054, "Rectified_Skew_Orthomorphic_Center");
                wkps.Add(43053, "Rectified_Skew_Orthomorphic_Natural_Origin");
                wkps.Add(43030, "Robinson");
                wkps.Add(43057, "Robinson_ARC_INFO");
                wkps.Add(43008, "Sinusoidal");
                wkps.Add(43026, "Stereographic");
                wkps.Add(43126, "Stereographic_Auxiliary_Sphere");
                wkps.Add(43050, "Stereographic_North_Pole");
                wkps.Add(43051, "Stereographic_South_Pole");
                wkps.Add(43048, "Times");
                wkps.Add(43088, "Tobler_Cylindrical_I");
                wkps.Add(43089, "Tobler_Cylindrical_II");
                wkps.Add(43082, "Transverse_Cylindrical_Equal_Area");
                // This key, 43006, is the one that is reused in GeoTiffProjections.
                wkps.Add(43006, "Transverse_Mercator");
                wkps.Add(43056, "Transverse_Mercator_Complex");
                wkps.Add(43081, "Transverse_Mercator_NGA_2014");
                wkps.Add(43031, "Two_Point_Equidistant");
                wkps.Add(43029, "Van_der_Grinten_I");
                wkps.Add(43129, "Van_der_Grinten_I_Auxiliary_Sphere");
                wkps.Add(43049, "Vertical_Near_Side_Perspective");
                wkps.Add(43074, "Wagner_IV");
                wkps.Add(43075, "Wagner_V");
                wkps.Add(43076, "Wagner_VII");
                wkps.Add(43018, "Winkel_I");
                wkps.Add(43019, "Winkel_II");
                wkps.Add(43042, "Winkel_Tripel");

                // The caller owns the returned dictionary; changes to it do not affect later
                // reads, which rebuild the table.
                return wkps;
            }
        }

        /// <summary>
        /// Holds a single entry; its key, 43006, also appears in WellKnownProjections under
        /// Transverse_Mercator, so the name found for that key depends on which table is used.
        /// </summary>
        public static Dictionary<int, string> GeoTiffProjections
        {
            get
            {
                // Like the broader table, a new dictionary is built on each access.
                var gtps = new Dictionary<int, string>();
                gtps.Add(43006, "WBS84");
                return gtps;
            }
        }
        #endregion

        /// <summary>
        /// All members are static, so an instance adds nothing to them.
        /// </summary>
        public Projections(){ }
    }
}
