/*
 * Serializes the localizer component with the stock Component serializer, then prepends a
 * statement to the generated code. That statement calls LocalizerComponent.GetResourceManager with
 * the designed class's type and the out variable resources. Deserialization is passed straight to
 * the stock serializer.
 */
using System;
using System.ComponentModel.Design.Serialization;

namespace LocalizerDotNetWinForms
{
    public class LocalizerSerializer : CodeDomSerializer
    {        
        public override object Deserialize(IDesignerSerializationManager manager, object codeDomObject)
        {
            return ((CodeDomSerializer)manager.GetSerializer(
                typeof(System.ComponentModel.Component), typeof(CodeDomSerializer))).Deserialize(manager, codeDomObject);
        }

        public override object Serialize(IDesignerSerializationManager manager, object value)
        {
            Object result = ((CodeDomSerializer)manager.GetSerializer(typeof(System.ComponentModel.Component), typeof(CodeDomSerializer))).Serialize(manager, value);
            // Only a statement collection is changed; any other result is returned as it is.
            if (result is System.CodeDom.CodeStatementCollection)
            {
                
                var coll = (System.CodeDom.CodeStatementCollection)result;

                // The type comes from the class declaration the designer is generating; for
                // example, a class named Form1 gives typeof(Form1).
                System.CodeDom.CodeExpression componentType = new System.CodeDom.CodeTypeOfExpression(
               ((System.CodeDom.CodeTypeDeclaration)manager.GetService(typeof(System.CodeDom.CodeTypeDeclaration))).Name);
                System.CodeDom.CodeDirectionExpression resourceRef = new System.CodeDom.CodeDirectionExpression(System.CodeDom.FieldDirection.Out,
                    new System.CodeDom.CodeVariableReferenceExpression("resources"));

                System.CodeDom.CodeExpression invokeGetResourceManager = new System.CodeDom.CodeMethodInvokeExpression(new System.CodeDom.CodeTypeReferenceExpression(typeof(LocalizerComponent).FullName), "GetResourceManager",
                    componentType, resourceRef);

                // Inserting at index 0 places the call before the component's other statements.
                coll.Insert(0,new System.CodeDom.CodeExpressionStatement(invokeGetResourceManager));
            }
            return result;
        }
        
    }
}
