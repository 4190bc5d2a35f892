/*
 * Builds a variable assignment feature that is ready to send. The full constructor fills a hidden,
 * unsuppressed feature message with six parameters in a fixed order. The empty constructor leaves
 * everything unset so a serializer can fill it. Each blank helper returns a fresh parameter with
 * value 0 and a default expression, so no two parameters share a message object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace OnshapeApi;

public class OnshapeVariable : OnshapeFeature
{
    //BTMFeature-134

    public int type { get; set; }

    public string typeName { get; set; }

    public OnshapeVariableMessage message { get; set; }

    /// <summary>
    /// Leaves type, typeName and message at their defaults; Newtonsoft uses this public
    /// parameterless constructor when reading a variable back.
    /// </summary>
    public OnshapeVariable()
    {

    }

    public OnshapeVariable(string name, string expression, string variableType)
    {
        type = 134;
        typeName = "BTMFeature";

        var message = new OnshapeVariableMessage();
        message.FeatureType = "assignVariable";
        // Name gets a fixed template string, not the variable's name; the caller's name goes into
        // the "name" parameter below.
        message.Name = "###name = #value";
        message.Suppressed = false;
        // The feature is hidden and unsuppressed, with no subfeatures. FeatureId, NodeId and
        // SuppressionState stay null.
        message.IsHidden = true;
        message.SubFeatures = new object[]{};
        message.ReturnAfterSubfeatures = false;
        message.HasUserCode = false;

        // Parameters are added in this order: variableType, name, lengthValue, angleValue,
        // numberValue, anyValue. Each one also carries its ParameterId.
        var parameters = new List<OnshapeVariableParameter>();
        var variableTypeParameter = new OnshapeVariableParameter();
        variableTypeParameter.Type = 145;
        variableTypeParameter.Message = new OnshapeVariableParameterMessage();
        variableTypeParameter.Message.EnumName = "VariableType";
        // variableType is passed through unchecked as the value. This is the only parameter with
        // EnumName set; the others leave it null.
        variableTypeParameter.Message.Value = variableType;
        variableTypeParameter.Message.ParameterId = "variableType";
        parameters.Add(variableTypeParameter);

        var nameParameter = new OnshapeVariableParameter();
        nameParameter.Type = 149;
        nameParameter.Message = new OnshapeVariableParameterMessage();
        // Example: new OnshapeVariable("width", "2 * 3", t) puts "width" here and "2 * 3" into the
        // anyValue expression, while that parameter's Value stays 0.
        nameParameter.Message.Value = name;
        nameParameter.Message.ParameterId = "name";
        parameters.Add(nameParameter);

        // The length, angle and number parameters are always present with zero expressions,
        // whatever variableType holds.
        parameters.Add(blankLengthParameter());
        parameters.Add(blankAngleParameter());
        parameters.Add(blankNumberParameter());
        
        // Same shape as blankAnyParameter, except that Expression holds the caller's expression
        // instead of "0".
        var anyValueParameter = new OnshapeVariableParameter();
        anyValueParameter.Type = 147;
        anyValueParameter.Message = new OnshapeVariableParameterMessage();
        anyValueParameter.Message.Units = "";
        // 0d is stored as a boxed double, so it serializes as the number 0, and the expression
        // string is sent alongside it.
        anyValueParameter.Message.Value = 0d;
        anyValueParameter.Message.Expression = expression;
        anyValueParameter.Message.IsInteger = false;
        anyValueParameter.Message.ParameterId = "anyValue";
        anyValueParameter.Message.HasUserCode = false;
        parameters.Add(anyValueParameter);

        // TypeName is never set on these parameters, so it serializes as null under default
        // settings.
        message.Parameters = parameters.ToArray();

        this.message = message;
    }
    /// <summary>
    /// Returns a new length parameter on each call, with value 0 and expression "0 in".
    /// </summary>
    public OnshapeVariableParameter blankLengthParameter()
    {
        var parameter = new OnshapeVariableParameter();
        parameter.Type = 147;
        parameter.Message = new OnshapeVariableParameterMessage();
        parameter.Message.Units = "";
        parameter.Message.Value = 0d;
        parameter.Message.Expression = "0 in";
        parameter.Message.IsInteger = false;
        parameter.Message.ParameterId = "lengthValue";
        parameter.Message.HasUserCode = false;

        return parameter;
    }
    /// <summary>
    /// Returns a new angle parameter on each call, with value 0 and expression "0 deg".
    /// </summary>
    public OnshapeVariableParameter blankAngleParameter()
    {
        var parameter = new OnshapeVariableParameter();
        parameter.Type = 147;
        parameter.Message = new OnshapeVariableParameterMessage();
        parameter.Message.Units = "";
        parameter.Message.Value = 0d;
        parameter.Message.Expression = "0 deg";
        parameter.Message.IsInteger = false;
        parameter.Message.ParameterId = "angleValue";
        parameter.Message.HasUserCode = false;

        return parameter;
    }
    /// <summary>
    /// Returns a new number parameter on each call, with value 0 and expression "0".
    /// </summary>
    public OnshapeVariableParameter blankNumberParameter()
    {
        var parameter = new OnshapeVariableParameter();
        parameter.Type = 147;
        parameter.Message = new OnshapeVariableParameterMessage();
        parameter.Message.Units = "";
        parameter.Message.Value = 0d;
        parameter.Message.Expression = "0";
        parameter.Message.IsInteger = false;
        parameter.Message.ParameterId = "numberValue";
        parameter.Message.HasUserCode = false;

        return parameter;
    }

    /// <summary>
    /// Returns a new anyValue parameter on each call, with value 0 and expression "0".
    /// </summary>
    public OnshapeVariableParameter blankAnyParameter()
    {
        var parameter = new OnshapeVariableParameter();
        parameter.Type = 147;
        parameter.Message = new OnshapeVariableParameterMessage();
        parameter.Message.Units = "";
        parameter.Message.Value = 0d;
        parameter.Message.Expression = "0";
        parameter.Message.IsInteger = false;
        parameter.Message.ParameterId = "anyValue";
        parameter.Message.HasUserCode = false;

        return parameter;
    }
}
