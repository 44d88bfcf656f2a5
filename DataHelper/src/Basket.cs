using System;

namespace ShoppingBasket
{
    /// <summary>
    /// The guest's basket on the web site, kept in the web session under "basket".
    /// </summary>
    [Serializable]
    public class Basket
    {
    }
}
