/*
 * Holds one flat record of fifteen string values as a serializable object with no behaviour of its
 * own. Each property reads and writes its private backing field and nothing else. Every field
 * starts as an empty string, so a new instance never returns null from any property until a caller
 * assigns null. Because the class is marked serializable, a field-based serializer reads and
 * writes the private fields directly rather than going through the properties.
 */
using System;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// A field-based serializer stores each private field by its name, so renaming a backing field
    /// such as _cusnum changes what is written and what can be read back, even though the public
    /// property name stays the same.
    /// </summary>
    [Serializable]
    public class customerEquip
    {
       string _confirmation = string.Empty;
       /// <summary>
       /// Setters do no validation: any string, including null or whitespace, is stored as given
       /// and returned by the getter as the same reference.
       /// </summary>
       public string _Confirmation
       {
           get
           {
               return _confirmation;
           }
           set
           {
               _confirmation = value;
           }
       }
       string _cusnum = string.Empty;
       public string _Cusnum
       {
           get
           {
               return _cusnum;
           }
           set
           {
               _cusnum = value;
           }
       }
       string _name = string.Empty;
       public string _Name
       {
           get
           {
               return _name;
           }
           set
           {
               _name = value;
           }
       }
       string _address1 = string.Empty;
       public string _Address1
       {
           get
           {
               return _address1;
           }
           set
           {
               _address1 = value;
           }
       }
       string _city = string.Empty;
       public string _City
       {
           get
           {
               return _city;
           }
           set
           {
               _city = value;
           }
       }
       string _state = string.Empty;
       public string _State
       {
           get
           {
               return _state;
           }
           set
           {
               _state = value;
           }
       }
       string _zip = string.Empty;
       public string _Zip
       {
           get
           {
               return _zip;
           }
           set
           {
               _zip = value;
           }
       }
       string _phone = string.Empty;
       public string _Phone
       {
           get
           {
               return _phone;
           }
           set
           {
               _phone = value;
           }
       }
       string _keyop = string.Empty;
       public string _Keyop
       {
           get
           {
               return _keyop;
           }
           set
           {
               _keyop = value;
           }
       }
       string _model = string.Empty;
       public string _Model
       {
           get
           {
               return _model;
           }
           set
           {
               _model = value;
           }
       }
       string _serial = string.Empty;
       public string _Serial
       {
           get
           {
               return _serial;
           }
           set
           {
               _serial = value;
           }
       }
       string _equipid = string.Empty;
       public string _Equipid
       {
           get
           {
               return _equipid;
           }
           set
           {
               _equipid = value;
           }
       }
       /// <summary>
       /// The install date is kept as text with no parsing or format check on set, so any string is
       /// accepted and comes back exactly as supplied; converting it to a date is left to the
       /// caller.
       /// </summary>
       string _install_date = string.Empty;
       public string _Install_Date
       {
           get
           {
               return _install_date;
           }
           set
           {
               _install_date = value;
           }
       }
       string _site = string.Empty;
       public string _Site
       {
           get
           {
               return _site;
           }
           set
           {
               _site = value;
           }
       }
       /// <summary>
       /// _Error starts empty like every other field, and nothing in this class fills it, so an
       /// empty value only means that no caller has assigned one.
       /// </summary>
       string _error = string.Empty;
       public string _Error
       {
           get
           {
               return _error;
           }
           set
           {
               _error = value;
           }
       }
    }
}
