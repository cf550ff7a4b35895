namespace AntFarmUD.Types.GML
{
    /// <summary>
    /// The unit that ends a measure's uom (e.g. urn:adv:uom:m).
    /// </summary>
    internal enum gen_UnitOfMeasure
    {
        None,
        mm,
        cm,
        dm,
        m,
        km
    }
}
