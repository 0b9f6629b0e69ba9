-- The SMS history that CALMEZO keeps in the data folder: SMSSendingUI adds a row for each send,
-- HistoryUI lists them, newest first.
CREATE TABLE sms_history (
    sent_on       DATETIME,
    trigger_type  VARCHAR(5),
    run_mode      VARCHAR(5),
    server_name   VARCHAR(50),
    database_name VARCHAR(50),
    scene_name    VARCHAR(50),
    trigger_value VARCHAR(50),
    app_code      VARCHAR(20),
    mobile_no     VARCHAR(20),
    sms_text      VARCHAR(1000),
    send_times    VARCHAR(20),
    send_date     VARCHAR(20),
    form_fields   VARCHAR(1000),
    account       VARCHAR(50),
    response      VARCHAR(200)
);
