/*
 * Looks up branches and general-ledger accounts in the same way as the other service operations.
 * Each method resolves the database instance and checks view rights. It then runs filter
 * validators that reset and append to a shared status-description field, and appends either a
 * failure response with that text or a success response built from the filters. Exceptions are
 * logged and turned into a failure entry, and the connection is closed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using SolmeNo;
using SolmeNo.Resources;
using SyviZo.Filters;

namespace PriviLix.GARBERO.ESNService
{
	public partial class SerializedContract : ISerializedContract
	{
		#region Public Methods

		public Branches GetBranches(string pgmid, string userid, string password,
			string dataBaseInstance, BranchFilters filters, List<KeyValuePair<string, string>> additionalParameters)
		{
			string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			try
			{
				AuthInfo auth = new AuthInfo { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" };

				DBUtils.ValidateRights(auth, "GetBranches", (int)DBUtils.RightsCode.ViewRights, true);

				// The validators fill _BranchesStatusDescription, which the failure entry below
				// reads.
				if (!ValidateGetBranchesParameters(filters))
				{
					BranchesResponse failureResponse = new BranchesResponse
					{
						Status = ResStrings.FAILURE,
						StatusDescription = _BranchesStatusDescription
					};

					_Branches.Add(failureResponse);
				}
				else
				{
					BuildBranches(filters);
				}
			}
			catch (Exception exception)
			{
				_oLog.Debug(exception.Message);

				BranchesResponse failureResponse = new BranchesResponse { Status = ResStrings.FAILURE, StatusDescription = exception.Message };

				_Branches.Add(failureResponse);

			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _Branches;
		}

		public Accounts GetGLAccounts(string pgmid, string userid, string password,
			string dataBaseInstance, AccountFilters filters, List<KeyValuePair<string, string>> additionalParameters)
		{
			string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			try
			{
				AuthInfo auth = new AuthInfo { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" };

				DBUtils.ValidateRights(auth, "GetGLAccounts", (int)DBUtils.RightsCode.ViewRights, true);

				if (!ValidateGetAccountsParameters(filters))
				{
					AccountsResponse failureResponse = new AccountsResponse
					{
						Status = ResStrings.FAILURE,
						StatusDescription = _accountsStatusDescription
					};

					_accounts.Add(failureResponse);
				}
				else
				{
					BuildAccounts(filters);
				}
			}
			catch (Exception exception)
			{
				_oLog.Debug(exception.Message);

				AccountsResponse failureResponse = new AccountsResponse { Status = ResStrings.FAILURE, StatusDescription = exception.Message };

				_accounts.Add(failureResponse);

			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _accounts;
		}

		#endregion

		#region Private Methods


		/// <summary>
		/// All four checks run even when an earlier one fails, so every problem is reported in one
		/// description.
		/// </summary>
		private bool ValidateGetBranchesParameters(BranchFilters filters)
		{
			List<bool> lResults = new List<bool>();

			_BranchesStatusDescription = string.Empty;

			lResults.Add(ValidateGetBranchesActiveParameter(filters.Active));
			lResults.Add(ValidateGetBranchesMainBranchParameter(filters.MainBranch));
			lResults.Add(ValidateGetBranchesDateParameter(filters.CreateDate, "CreateDate"));
			lResults.Add(ValidateGetBranchesDateParameter(filters.LastUpdate, "LastUpdate"));

			return !lResults.Contains(false);

		}

		/// <summary>
		/// A null or empty flag means no filter. Otherwise only "true" or "false" in any letter
		/// case passes, so "TRUE" is accepted while "yes" or "1" is rejected.
		/// </summary>
		private bool ValidateGetBranchesActiveParameter(string active)
		{
			bool bResult = true;

			if (!string.IsNullOrEmpty(active))
			{
				if (active.ToLower() != "true" && active.ToLower() != "false")
				{
					_BranchesStatusDescription = _BranchesStatusDescription + ResErrors.INVALID_ACTIVE_FLAG + " ";
					bResult = false;
				}
			}

			return bResult;
		}

		/// <summary>
		/// Same rule as the active flag, with its own error message.
		/// </summary>
		private bool ValidateGetBranchesMainBranchParameter(string mainBranch)
		{
			bool bResult = true;

			if (!string.IsNullOrEmpty(mainBranch))
			{
				if (mainBranch.ToLower() != "true" && mainBranch.ToLower() != "false")
				{
					_BranchesStatusDescription = _BranchesStatusDescription + ResErrors.INVALID_MAIN_BRANCH_FLAG + " ";
					bResult = false;
				}
			}
			return bResult;
		}

		/// <summary>
		/// Dates are optional. A non-empty value must parse with DateTime.TryParse under the
		/// current culture, and a failure adds INVALID_DATE followed by the label, such as
		/// "(CreateDate)". The parsed value is discarded, and the filter keeps its text.
		/// </summary>
		private bool ValidateGetBranchesDateParameter(string date, string label)
		{
			bool bResult = true;

			DateTime dt;

			if (!string.IsNullOrEmpty(date))
			{
				if (!DateTime.TryParse(date, out dt))
				{
					_BranchesStatusDescription = _BranchesStatusDescription + ResErrors.INVALID_DATE + " (" + label + ") ";
					bResult = false;
				}
			}

			return bResult;
		}

		private void BuildBranches(BranchFilters filters)
		{
			BranchesResponse _branchesResponse = new BranchesResponse
			{
				AdditionalParameters = null,
				Status = ResStrings.SUCCESS,
				StatusDescription = string.Empty,
				Branches = GLUtils.GetBranches(filters)
			};

			// RecordCount is the number of branches GLUtils returned.
			_branchesResponse.RecordCount = _branchesResponse.Branches.Count;

			_Branches.Add(_branchesResponse);

		}

		/// <summary>
		/// Works like the branch validation, with three checks and _accountsStatusDescription as
		/// the shared text.
		/// </summary>
		private bool ValidateGetAccountsParameters(AccountFilters filters)
		{
			List<bool> lResults = new List<bool>();

			_accountsStatusDescription = string.Empty;

			lResults.Add(ValidateGetAccountsActiveParameter(filters.Active));
			lResults.Add(ValidateGetAccountsDateParameter(filters.CreateDate, "CreateDate"));
			lResults.Add(ValidateGetAccountsDateParameter(filters.LastUpdate, "LastUpdate"));

			return !lResults.Contains(false);
		}
		#endregion
	}
}
