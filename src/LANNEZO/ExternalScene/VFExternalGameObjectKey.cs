/*
 * Field names for externally defined game objects, in snake_case. The first group applies to every
 * object kind; later groups, bracketed by their s and e comments, belong to buttons, labels,
 * inputs, prefabs, movies, purchases, web views and LWF, while is_skip sits alone between the
 * prefab and movie groups. The type field sits beside object_type, and VFExternalGameObjectType
 * lists the object kinds.
 */
namespace LANNEZO.ExternalScene
{
    public enum VFExternalGameObjectKey
    {
        type,
        object_type,

        //共通要素
        name,
        depth,
        position,
        local_position,
        local_scale,
        local_rotation,
        animation,
        children,
        update,
        is_destroy,
        after_destroy,
        update_position,
        update_rotation,
        update_scale,
        on_animation_end,
        create_callback,

        /// <summary>
        /// Size, clipping, offset and margin fields, then texture, sprite, color, collider,
        /// visibility, flick, drag, pinch and sound fields, all still outside the type-specific
        /// groups.
        /// </summary>
        width,
        height,
        softness_x,
        softness_y,
        offset_x,
        offset_y,
        center_x,
        center_y,
        margin_top,
        margin_bottom,
        margin_left,
        margin_right,
        movement,
        drag_effect,
        update_offset,
        texture,
        update_texture,
        sprite,
        sprite_type, 
        update_sprite,
        change_color,
        alpha,
        has_box_collider,
        is_visible,
        on_flick,
        flick_type,
        flick_threshold,
        on_drag,
        on_pinch,
        update_alpha,
        se,

        //st_button s
        on_click,
        /// <summary>
        /// Button fields: click handler, enabled flag, and the four visual states.
        /// </summary>
        is_enabled,
        normal,
        hover,
        pressed,
        disabled,
        //st_button e

        //st_label s
        message,
        font,
        font_size,
        style,
        font_color,
        effect,
        effect_color,
        max_line,
        spacing_x,
        spacing_y,
        overflow,
        alignment,
        character_per_second,
        on_finished,
        update_text,
        //st_label e

        //st_input s
        input_type,
        on_return_key,
        character_limit,
        //st_input e

        //st_prefab s
        prefab,
        //st_prefab e

        is_skip,

        //st_movie s
        movie,
        callback,
        //st_movie e

        //st_purchase s
        uid,
        uid_key_name,
        get_payment_id_cgi,
        confirm_receipt_cgi,
        //st_purchase e

        //st_web_view s
        web_view_width,
        /// <summary>
        /// Web view fields cover size, url and scheme, transparency, caching, received messages and
        /// retries.
        /// </summary>
        web_view_height,
        url,
        url_scheme,
        is_transparent,
        has_cache,
        on_received_message,
        on_retry,
        //st_web_view e

        // st_lwf s
        lwf,
        /// <summary>
        /// LWF fields: the animation resource and whether it repeats.
        /// </summary>
        is_repeat,
        // st_lwf e
    }
}
