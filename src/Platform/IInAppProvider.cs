/*
 * Platform hook to load store products by id and buy a quantity.
 */
using System.Collections.Generic;

namespace Selbetra.Platform
{
    public interface IInAppProvider
    {
        void LoadProductsWithIdentifiers(List<string> productIds);

        void PurchaseProduct(ProductWrapper wrapper, int quantity);
    }
}
