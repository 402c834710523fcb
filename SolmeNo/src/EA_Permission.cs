/*
 * Pairs a secured object with the CO_RIGHTS_ENUM flag required on it. The default constructor
 * yields None with rSelect, which the rights loops skip.
 */
using QuaroVik;

namespace SolmeNo
{
    public class EA_Permission
    {
        public Consts.SecuredObject SecuredObject;
        public DBUtils.CO_RIGHTS_ENUM Rights;
        public EA_Permission()
        {
            this.SecuredObject = Consts.SecuredObject.None;
            this.Rights = DBUtils.CO_RIGHTS_ENUM.rSelect;
        }
        public EA_Permission(Consts.SecuredObject secured, DBUtils.CO_RIGHTS_ENUM right)
        {
            this.SecuredObject = secured;
            this.Rights = right;
        }
    }
}
