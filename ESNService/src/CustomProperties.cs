/*
 * Carries custom-property results. CustomProperties is a serializable list of
 * CustomPropertiesResponse objects. Each response adds a list of ESN_CustomProperty records to
 * what StandardResponse supplies, and that list is null until assigned.
 */
using System;
using System.Collections.Generic;
using QuaroVik.Models;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class CustomProperties : List<CustomPropertiesResponse>
    {
        public CustomProperties()
        {

        }
    }

    [Serializable]
    public class CustomPropertiesResponse : StandardResponse
    {
        private List<ESN_CustomProperty> _customProperties;
        public List<ESN_CustomProperty> CustomProperties
        {
            get { return _customProperties; }
            set { _customProperties = value; }
        }
    }
}
