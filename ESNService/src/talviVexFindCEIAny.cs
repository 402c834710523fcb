/*
 * Serializable holder for four groups of entries: equipment and items on contract, equipment not
 * on contract, items not on contract, and contracts. It is a list type wrapping result records,
 * and each record holds the four lists, four More flags, a status pair and optional extra
 * key/value pairs. The lists and extra pairs stay null until assigned, while strings start empty
 * and flags start false.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXFindCEIAny : List<talviVexFindCEIAny>
    {
        #region Constructors
        /// <summary>
        /// Explicit parameterless constructor; the list starts empty, just as List's own
        /// constructor leaves it.
        /// </summary>
        public TALVIVEXFindCEIAny()
        { }
        #endregion
    }

    /// <summary>
    /// Equipment 
    ///		EquipmentNumber
    ///		SerialNumber
    ///		CustomerNumber
    ///		CustomerName
    ///		CustomerAddress
    ///		ContractNumber (if available)
    ///		ContractDetailID
    ///		"Prepaid" Item flag
    ///		Generated item...
    /// </summary>
    [Serializable]
    public class talviVexFindCEIAny
    {
        #region Private Members
        /// <summary>
        /// The four More flags are plain bools defaulting to false. Nothing here ties a flag to the
        /// size or contents of any list, so the producer sets each one on its own.
        /// </summary>
        private bool _moreEquipmentAndItemsOnContract;
        private bool _moreEquipmentNotOnContract;
        private bool _moreItems;
        private bool _moreContracts;
        /// <summary>
        /// These four list fields are null until assigned, so a group the producer never assigns
        /// reads null rather than empty, and a consumer must test each before iterating.
        /// </summary>
        private TALVIVEXFindCEIAnyOnContractArray _equipItemsOnContract;
        private TALVIVEXFindCEIAnyEquipNotOnContractArray _equipNotOnContractArray;
        private TALVIVEXFindCEIAnyItemsNotOnContractArray _itemsNotOnContractArray;
        private TALVIVEXFindCEIAnyContractsArray _ContractsArray;
        
        /// <summary>
        /// Status defaults to string.Empty and is not derived from whether any list holds entries.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;

        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        public bool MoreEquipmentAndItemsOnContract
        {
            get { return _moreEquipmentAndItemsOnContract; }
            set { _moreEquipmentAndItemsOnContract = value; }
        }

        public bool MoreEquipmentNotOnContract
        {
            get { return _moreEquipmentNotOnContract; }
            set { _moreEquipmentNotOnContract = value; }
        }

        public bool MoreItems
        {
            get { return _moreItems; }
            set { _moreItems = value; }
        }

        public bool MoreContracts
        {
            get { return _moreContracts; }
            set { _moreContracts = value; }
        }

        public TALVIVEXFindCEIAnyOnContractArray EquipItemsOnContract
        {
            get { return _equipItemsOnContract; }
            set { _equipItemsOnContract = value; }
        }

        public TALVIVEXFindCEIAnyEquipNotOnContractArray EquipNotOnContract
        {
            get { return _equipNotOnContractArray; }
            set { _equipNotOnContractArray = value; }
        }

        public TALVIVEXFindCEIAnyItemsNotOnContractArray ItemsNotOnContract
        {
            get { return _itemsNotOnContractArray; }
            set { _itemsNotOnContractArray = value; }
        }

        /// <summary>
        /// The property name Contracts differs from its field name; it reads and writes
        /// _ContractsArray.
        /// </summary>
        public TALVIVEXFindCEIAnyContractsArray Contracts
        {
            get { return _ContractsArray; }
            set { _ContractsArray = value; }
        }
        
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Purpose : To store additional soft params in a key, value pair list format.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return this._additionalParameters; }
            set { this._additionalParameters = value; }
        }
    }
}
