/*
 * A factory for IAdHandler objects. Its null identifier is the lowercased type name of
 * NullAdHandler, "nulladhandler".
 */
using System;
using WelbeVel.Common.Impl;

namespace WelbeVel.Ads.Api
{
    public class AdHandlerFactory : DefaultFactoryBase<IAdHandler>, IAdHandlerFactory
    {
        private string _nullAdHandler;
        
        public AdHandlerFactory()
        {
            // Computed once from the type.
            _nullAdHandler = typeof(NullAdHandler).Name.ToLower();
        }


        public override string GetNullIdentifier()
        {
            return _nullAdHandler;
        }
    }
}
