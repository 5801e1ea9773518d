/*
 * Covariant test product that exposes a product object and a boolean method.
 */
namespace prirenix.Common.Test
{
    public interface ITestProduct<out TProduct> where TProduct : class
    {
        TProduct Product { get; }

        bool ProductMethod();
    }
}
